// Stand-in for UnityEngine.Coroutine, YieldInstruction, WaitFor*, CustomYieldInstruction and AsyncOperation (Unity engine): coroutine stepping.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class YieldInstruction
    {
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float mSeconds;

        public WaitForSeconds(float aSeconds)
        {
            mSeconds = aSeconds;
        }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction
    {
    }

    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }

        public object Current { get { return null; } }

        public bool MoveNext()
        {
            return keepWaiting;
        }

        public virtual void Reset()
        {
        }
    }

    public sealed class WaitUntil : CustomYieldInstruction
    {
        private readonly Func<bool> mPredicate;

        public WaitUntil(Func<bool> aPredicate)
        {
            mPredicate = aPredicate;
        }

        public override bool keepWaiting { get { return !mPredicate(); } }
    }

    public sealed class WaitWhile : CustomYieldInstruction
    {
        private readonly Func<bool> mPredicate;

        public WaitWhile(Func<bool> aPredicate)
        {
            mPredicate = aPredicate;
        }

        public override bool keepWaiting { get { return mPredicate(); } }
    }

    public sealed class WaitForSecondsRealtime : CustomYieldInstruction
    {
        private readonly float mUntil;

        public WaitForSecondsRealtime(float aSeconds)
        {
            mUntil = Time.realtimeSinceStartup + aSeconds;
        }

        public override bool keepWaiting { get { return Time.realtimeSinceStartup < mUntil; } }
    }

    public class AsyncOperation : YieldInstruction
    {
        private bool mIsDone;
        private Action<AsyncOperation> mCompleted;

        public virtual bool isDone { get { return mIsDone; } }
        /// <summary>
        /// Progress here is only 0 before SetDone and 1 after it, unlike Unity's AsyncOperation,
        /// which reports values in between while the work runs.
        /// </summary>
        public virtual float progress { get { return mIsDone ? 1f : 0f; } }
        /// <summary>
        /// Nothing in this file reads this flag, unlike Unity, where false holds a scene load at
        /// progress 0.9 with isDone false until it is set back to true.
        /// </summary>
        public bool allowSceneActivation { get; set; } = true;

        public event Action<AsyncOperation> completed
        {
            add
            {
                if (mIsDone)
                {
                    value(this);
                }
                else
                {
                    mCompleted += value;
                }
            }
            remove
            {
                mCompleted -= value;
            }
        }

        // Marks the operation done and fires completed (called by the stand-ins that run the work).
        internal void SetDone()
        {
            if (mIsDone)
            {
                return;
            }
            mIsDone = true;
            Action<AsyncOperation> lCompleted = mCompleted;
            mCompleted = null;
            if (lCompleted != null)
            {
                lCompleted(this);
            }
        }
    }

    public sealed class Coroutine : YieldInstruction
    {
        private readonly Stack<IEnumerator> mStack = new Stack<IEnumerator>();
        private object mWait;
        private float mWaitUntilTime;
        private int mFrame;

        internal Coroutine(MonoBehaviour aOwner, IEnumerator aRoutine, string aMethodName)
        {
            Owner = aOwner;
            Routine = aRoutine;
            MethodName = aMethodName;
            mStack.Push(aRoutine);
        }

        internal MonoBehaviour Owner { get; private set; }
        internal IEnumerator Routine { get; private set; }
        internal string MethodName { get; private set; }
        internal bool Done { get; private set; }

        internal void Stop()
        {
            Done = true;
            mStack.Clear();
            mWait = null;
        }

        internal bool WaitsForEndOfFrame
        {
            get { return mWait is WaitForEndOfFrame; }
        }

        // Whether the coroutine may resume now; aEndOfFrame tells which phase of the frame is running.
        internal bool IsReady(bool aEndOfFrame)
        {
            if (Done)
            {
                return false;
            }
            if (mWait is WaitForEndOfFrame)
            {
                return aEndOfFrame;
            }
            if (aEndOfFrame || Time.frameCount <= mFrame)
            {
                return false;
            }
            if (mWait is WaitForSeconds)
            {
                return Time.time >= mWaitUntilTime;
            }
            if (mWait is Coroutine lOther)
            {
                return lOther.Done;
            }
            if (mWait is AsyncOperation lOperation)
            {
                return lOperation.isDone;
            }
            if (mWait is CustomYieldInstruction lCustom)
            {
                return !lCustom.keepWaiting;
            }
            return true;
        }

        internal void Advance()
        {
            mFrame = Time.frameCount;
            while (mStack.Count > 0 && !Done)
            {
                IEnumerator lTop = mStack.Peek();
                bool lMore;
                try
                {
                    lMore = lTop.MoveNext();
                }
                catch (Exception lException)
                {
                    Debug.LogException(lException);
                    Stop();
                    return;
                }
                if (Done)
                {
                    return;
                }
                if (!lMore)
                {
                    mStack.Pop();
                    continue;
                }
                object lYield = lTop.Current;
                if (lYield is IEnumerator lNested && !(lYield is CustomYieldInstruction))
                {
                    mStack.Push(lNested);
                    continue;
                }
                mWait = lYield;
                if (lYield is WaitForSeconds lSeconds)
                {
                    mWaitUntilTime = Time.time + lSeconds.mSeconds;
                }
                return;
            }
            Stop();
        }
    }
}

// Stand-in for UnityEngine.Transform and RectTransform (Unity engine): hierarchy and real position/rotation/scale math.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum Space
    {
        World = 0,
        Self = 1
    }

    public class Transform : Component, IEnumerable
    {
        private Transform mParent;
        private List<Transform> mChildren = new List<Transform>();
        private Vector3 mLocalPosition = Vector3.zero;
        private Quaternion mLocalRotation = Quaternion.identity;
        private Vector3 mLocalScale = Vector3.one;
        private Vector3 mEulerHint;
        private bool mHasEulerHint;

        protected Transform()
        {
        }

        internal List<Transform> Children { get { return mChildren; } }

        internal void CopyHierarchyFrom(Transform aOther)
        {
            mParent = aOther.mParent;
            mChildren = aOther.mChildren;
            foreach (Transform lChild in mChildren)
            {
                lChild.mParent = this;
            }
            if (mParent != null)
            {
                mParent.mChildren[mParent.mChildren.IndexOf(aOther)] = this;
            }
            CopyLocalFrom(aOther);
        }

        internal void CopyLocalFrom(Transform aOther)
        {
            mLocalPosition = aOther.mLocalPosition;
            mLocalRotation = aOther.mLocalRotation;
            mLocalScale = aOther.mLocalScale;
            mEulerHint = aOther.mEulerHint;
            mHasEulerHint = aOther.mHasEulerHint;
        }

        // Hierarchy

        public Transform parent
        {
            get { return mParent; }
            set { SetParent(value, true); }
        }

        public Transform root
        {
            get
            {
                Transform lT = this;
                while (lT.mParent != null)
                {
                    lT = lT.mParent;
                }
                return lT;
            }
        }

        public int childCount { get { return mChildren.Count; } }
        public bool hasChanged { get; set; }

        public void SetParent(Transform aParent)
        {
            SetParent(aParent, true);
        }

        public void SetParent(Transform aParent, bool aWorldPositionStays)
        {
            if (aParent == mParent)
            {
                return;
            }
            if (aParent != null && aParent.IsChildOf(this))
            {
                Debug.LogError("Cannot parent '" + name + "' under its own child.");
                return;
            }
            bool lWasRunning = gameObject.IsRunning;
            Vector3 lPosition = position;
            Quaternion lRotation = rotation;
            Vector3 lScale = lossyScale;
            if (mParent != null)
            {
                mParent.mChildren.Remove(this);
            }
            mParent = aParent;
            if (aParent != null)
            {
                aParent.mChildren.Add(this);
            }
            if (aWorldPositionStays)
            {
                position = lPosition;
                rotation = lRotation;
                Vector3 lParentScale = aParent == null ? Vector3.one : aParent.lossyScale;
                // The kept world scale is divided by the parent's scale axis by axis, with no
                // rotation taken into account, so under a rotated, unevenly scaled parent the
                // local scale found here differs from Unity's.
                mLocalScale = new Vector3(Div(lScale.x, lParentScale.x), Div(lScale.y, lParentScale.y), Div(lScale.z, lParentScale.z));
            }
            bool lIsRunning = gameObject.IsRunning;
            if (!lWasRunning && lIsRunning)
            {
                Engine.ActivateTree(gameObject);
            }
            else if (lWasRunning && !lIsRunning)
            {
                Engine.DeactivateTree(gameObject);
            }
        }

        private static float Div(float aA, float aB)
        {
            return aB == 0f ? aA : aA / aB;
        }

        public Transform GetChild(int aIndex)
        {
            return mChildren[aIndex];
        }

        public Transform Find(string aName)
        {
            Transform lCurrent = this;
            foreach (string lPart in aName.Split('/'))
            {
                if (lPart.Length == 0)
                {
                    continue;
                }
                Transform lNext = null;
                foreach (Transform lChild in lCurrent.mChildren)
                {
                    if (lChild.name == lPart)
                    {
                        lNext = lChild;
                        break;
                    }
                }
                if (lNext == null)
                {
                    return null;
                }
                lCurrent = lNext;
            }
            return lCurrent;
        }

        public bool IsChildOf(Transform aParent)
        {
            for (Transform lT = this; lT != null; lT = lT.mParent)
            {
                if (lT == aParent)
                {
                    return true;
                }
            }
            return false;
        }

        private List<Transform> Siblings
        {
            get { return mParent != null ? mParent.mChildren : null; }
        }

        public int GetSiblingIndex()
        {
            List<Transform> lSiblings = Siblings;
            return lSiblings == null ? Engine.RootIndex(gameObject) : lSiblings.IndexOf(this);
        }

        public void SetSiblingIndex(int aIndex)
        {
            List<Transform> lSiblings = Siblings;
            // A root transform is left where it is in this stub, while Unity's SetSiblingIndex
            // also reorders root objects within their scene.
            if (lSiblings == null)
            {
                return;
            }
            lSiblings.Remove(this);
            lSiblings.Insert(Mathf.Clamp(aIndex, 0, lSiblings.Count), this);
        }

        public void SetAsFirstSibling()
        {
            SetSiblingIndex(0);
        }

        public IEnumerator GetEnumerator()
        {
            return mChildren.ToArray().GetEnumerator();
        }

        // Local values

        public Vector3 localPosition
        {
            get { return mLocalPosition; }
            set { mLocalPosition = value; hasChanged = true; }
        }

        public Quaternion localRotation
        {
            get { return mLocalRotation; }
            set { mLocalRotation = Quaternion.Normalize(value); mHasEulerHint = false; hasChanged = true; }
        }

        public Vector3 localScale
        {
            get { return mLocalScale; }
            set { mLocalScale = value; hasChanged = true; }
        }

        public Vector3 localEulerAngles
        {
            get
            {
                if (mHasEulerHint)
                {
                    return mEulerHint;
                }
                return mLocalRotation.eulerAngles;
            }
            set
            {
                localRotation = Quaternion.Euler(value);
                mEulerHint = new Vector3(Wrap(value.x), Wrap(value.y), Wrap(value.z));
                mHasEulerHint = true;
            }
        }

        private static float Wrap(float aAngle)
        {
            float lResult = aAngle % 360f;
            if (lResult < 0f)
            {
                lResult += 360f;
            }
            return lResult >= 360f ? 0f : lResult;
        }

        // World values

        public Vector3 position
        {
            get { return mParent == null ? mLocalPosition : mParent.TransformPoint(mLocalPosition); }
            set { localPosition = mParent == null ? value : mParent.InverseTransformPoint(value); }
        }

        public Quaternion rotation
        {
            get { return mParent == null ? mLocalRotation : mParent.rotation * mLocalRotation; }
            set { localRotation = mParent == null ? value : Quaternion.Inverse(mParent.rotation) * value; }
        }

        public Vector3 eulerAngles
        {
            get { return rotation.eulerAngles; }
            set { rotation = Quaternion.Euler(value); }
        }

        public Vector3 lossyScale
        {
            // Scales are multiplied axis by axis with the parent's rotation ignored; Unity derives
            // lossyScale from the rotated world matrix, so a rotated parent with uneven scale
            // gives different values here than in Unity.
            get { return mParent == null ? mLocalScale : Vector3.Scale(mParent.lossyScale, mLocalScale); }
        }

        public Vector3 forward
        {
            get { return rotation * Vector3.forward; }
            set { rotation = Quaternion.LookRotation(value); }
        }

        public Vector3 right
        {
            get { return rotation * Vector3.right; }
            set { rotation = Quaternion.FromToRotation(Vector3.right, value); }
        }

        public Vector3 up
        {
            get { return rotation * Vector3.up; }
            set { rotation = Quaternion.FromToRotation(Vector3.up, value); }
        }

        public Matrix4x4 localToWorldMatrix
        {
            get
            {
                Matrix4x4 lLocal = Matrix4x4.TRS(mLocalPosition, mLocalRotation, mLocalScale);
                return mParent == null ? lLocal : mParent.localToWorldMatrix * lLocal;
            }
        }

        public Matrix4x4 worldToLocalMatrix
        {
            get { return localToWorldMatrix.inverse; }
        }

        public void SetPositionAndRotation(Vector3 aPosition, Quaternion aRotation)
        {
            position = aPosition;
            rotation = aRotation;
        }

        // Conversions

        public Vector3 TransformPoint(Vector3 aPoint)
        {
            return localToWorldMatrix.MultiplyPoint3x4(aPoint);
        }

        public Vector3 TransformPoint(float aX, float aY, float aZ)
        {
            return TransformPoint(new Vector3(aX, aY, aZ));
        }

        public Vector3 InverseTransformPoint(Vector3 aPoint)
        {
            Vector3 lLocal = mParent == null ? aPoint : mParent.InverseTransformPoint(aPoint);
            lLocal = Quaternion.Inverse(mLocalRotation) * (lLocal - mLocalPosition);
            return new Vector3(Div(lLocal.x, mLocalScale.x), Div(lLocal.y, mLocalScale.y), Div(lLocal.z, mLocalScale.z));
        }

        public Vector3 InverseTransformPoint(float aX, float aY, float aZ)
        {
            return InverseTransformPoint(new Vector3(aX, aY, aZ));
        }

        public Vector3 TransformDirection(Vector3 aDirection)
        {
            return rotation * aDirection;
        }

        public Vector3 TransformDirection(float aX, float aY, float aZ)
        {
            return TransformDirection(new Vector3(aX, aY, aZ));
        }

        // Movement

        public void Translate(Vector3 aTranslation)
        {
            Translate(aTranslation, Space.Self);
        }

        public void Translate(Vector3 aTranslation, Space aRelativeTo)
        {
            position += aRelativeTo == Space.World ? aTranslation : TransformDirection(aTranslation);
        }

        public void Translate(float aX, float aY, float aZ)
        {
            Translate(new Vector3(aX, aY, aZ), Space.Self);
        }

        public void Translate(float aX, float aY, float aZ, Space aRelativeTo)
        {
            Translate(new Vector3(aX, aY, aZ), aRelativeTo);
        }

        public void Translate(Vector3 aTranslation, Transform aRelativeTo)
        {
            position += aRelativeTo == null ? aTranslation : aRelativeTo.TransformDirection(aTranslation);
        }

        public void Rotate(Vector3 aEulers)
        {
            Rotate(aEulers, Space.Self);
        }

        public void Rotate(Vector3 aEulers, Space aRelativeTo)
        {
            Quaternion lRot = Quaternion.Euler(aEulers);
            if (aRelativeTo == Space.Self)
            {
                localRotation = mLocalRotation * lRot;
            }
            else
            {
                rotation = lRot * rotation;
            }
        }

        public void Rotate(float aX, float aY, float aZ)
        {
            Rotate(new Vector3(aX, aY, aZ), Space.Self);
        }

        public void Rotate(float aX, float aY, float aZ, Space aRelativeTo)
        {
            Rotate(new Vector3(aX, aY, aZ), aRelativeTo);
        }

        public void Rotate(Vector3 aAxis, float aAngle)
        {
            Rotate(aAxis, aAngle, Space.Self);
        }

        public void Rotate(Vector3 aAxis, float aAngle, Space aRelativeTo)
        {
            Quaternion lRot = Quaternion.AngleAxis(aAngle, aAxis);
            if (aRelativeTo == Space.Self)
            {
                localRotation = mLocalRotation * lRot;
            }
            else
            {
                rotation = lRot * rotation;
            }
        }

        public void RotateAround(Vector3 aPoint, Vector3 aAxis, float aAngle)
        {
            Quaternion lRot = Quaternion.AngleAxis(aAngle, aAxis);
            position = aPoint + lRot * (position - aPoint);
            rotation = lRot * rotation;
        }

        public void LookAt(Transform aTarget)
        {
            LookAt(aTarget.position, Vector3.up);
        }

        public void LookAt(Transform aTarget, Vector3 aWorldUp)
        {
            LookAt(aTarget.position, aWorldUp);
        }

        public void LookAt(Vector3 aWorldPosition)
        {
            LookAt(aWorldPosition, Vector3.up);
        }

        public void LookAt(Vector3 aWorldPosition, Vector3 aWorldUp)
        {
            Vector3 lForward = aWorldPosition - position;
            if (lForward.sqrMagnitude > 1e-12f)
            {
                rotation = Quaternion.LookRotation(lForward, aWorldUp);
            }
        }
    }

    public sealed class RectTransform : Transform
    {
        private Vector2 mAnchorMin = new Vector2(0.5f, 0.5f);
        private Vector2 mAnchorMax = new Vector2(0.5f, 0.5f);
        private Vector2 mSizeDelta = new Vector2(100f, 100f);
        private Vector2 mPivot = new Vector2(0.5f, 0.5f);

        public RectTransform()
        {
        }

        internal void CopyRectFrom(RectTransform aOther)
        {
            mAnchorMin = aOther.mAnchorMin;
            mAnchorMax = aOther.mAnchorMax;
            mSizeDelta = aOther.mSizeDelta;
            mPivot = aOther.mPivot;
        }

        public Vector2 anchorMin { get { return mAnchorMin; } set { mAnchorMin = value; } }
        public Vector2 anchorMax { get { return mAnchorMax; } set { mAnchorMax = value; } }
        public Vector2 sizeDelta { get { return mSizeDelta; } set { mSizeDelta = value; } }
        public Vector2 pivot { get { return mPivot; } set { mPivot = value; } }

        public Vector2 anchoredPosition
        {
            // anchoredPosition is simply the x and y of localPosition in this stub; Unity measures
            // it from the anchor reference point inside the parent rect, so the two differ unless
            // that point sits at the parent's origin.
            get { return new Vector2(localPosition.x, localPosition.y); }
            set { localPosition = new Vector3(value.x, value.y, localPosition.z); }
        }

        public Vector3 anchoredPosition3D
        {
            get { return localPosition; }
            set { localPosition = value; }
        }

        private Vector2 ParentSize
        {
            get
            {
                RectTransform lParent = parent as RectTransform;
                return lParent == null ? Vector2.zero : lParent.rect.size;
            }
        }

        public Rect rect
        {
            get
            {
                Vector2 lParentSize = ParentSize;
                Vector2 lSize = new Vector2((mAnchorMax.x - mAnchorMin.x) * lParentSize.x + mSizeDelta.x, (mAnchorMax.y - mAnchorMin.y) * lParentSize.y + mSizeDelta.y);
                return new Rect(-mPivot.x * lSize.x, -mPivot.y * lSize.y, lSize.x, lSize.y);
            }
        }

        public Vector2 offsetMin
        {
            get { return anchoredPosition - Vector2.Scale(mSizeDelta, mPivot); }
            set
            {
                Vector2 lOffset = value - offsetMin;
                mSizeDelta -= lOffset;
                anchoredPosition += Vector2.Scale(lOffset, Vector2.one - mPivot);
            }
        }

        public Vector2 offsetMax
        {
            get { return anchoredPosition + Vector2.Scale(mSizeDelta, Vector2.one - mPivot); }
            set
            {
                Vector2 lOffset = value - offsetMax;
                mSizeDelta += lOffset;
                anchoredPosition += Vector2.Scale(lOffset, mPivot);
            }
        }
    }
}

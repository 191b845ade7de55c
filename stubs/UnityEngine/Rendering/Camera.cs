// Stand-in for UnityEngine.Camera and CameraClearFlags (Unity engine): real projection math from the transform, field of view or orthographic size and the screen size; Render draws nothing.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum CameraClearFlags
    {
        Skybox = 1,
        Color = 2,
        SolidColor = 2,
        Depth = 3,
        Nothing = 4
    }

    public class Camera : Behaviour
    {
        private float mAspect = -1f;
        private bool mHasProjection;
        private Matrix4x4 mProjection;

        public float fieldOfView { get; set; } = 60f;
        public bool orthographic { get; set; }
        public float orthographicSize { get; set; } = 5f;
        public float nearClipPlane { get; set; } = 0.3f;
        public float farClipPlane { get; set; } = 1000f;
        public float depth { get; set; }
        public int cullingMask { get; set; } = -1;
        public CameraClearFlags clearFlags { get; set; } = CameraClearFlags.Skybox;
        public RenderTexture targetTexture { get; set; }
        // The viewport as a fraction of the screen.
        public Rect rect { get; set; } = new Rect(0f, 0f, 1f, 1f);

        // The camera drawing now: none, since nothing is drawn.
        public static Camera current { get { return null; } }

        // The first enabled camera tagged MainCamera.
        public static Camera main
        {
            get
            {
                foreach (Camera lCamera in Object.FindObjectsOfType<Camera>())
                {
                    if (lCamera.enabled && lCamera.CompareTag("MainCamera"))
                    {
                        return lCamera;
                    }
                }
                return null;
            }
        }

        public static Camera[] allCameras
        {
            get
            {
                List<Camera> lResult = new List<Camera>();
                foreach (Camera lCamera in Object.FindObjectsOfType<Camera>())
                {
                    if (lCamera.enabled)
                    {
                        lResult.Add(lCamera);
                    }
                }
                return lResult.ToArray();
            }
        }

        private float TargetWidth { get { return targetTexture != null ? targetTexture.width : Screen.width; } }
        private float TargetHeight { get { return targetTexture != null ? targetTexture.height : Screen.height; } }

        public Rect pixelRect
        {
            get { return new Rect(rect.x * TargetWidth, rect.y * TargetHeight, rect.width * TargetWidth, rect.height * TargetHeight); }
            set { rect = new Rect(value.x / TargetWidth, value.y / TargetHeight, value.width / TargetWidth, value.height / TargetHeight); }
        }

        public int pixelWidth { get { return Mathf.RoundToInt(pixelRect.width); } }

        public float aspect
        {
            get
            {
                if (mAspect > 0f)
                {
                    return mAspect;
                }
                Rect lPixels = pixelRect;
                return lPixels.height > 0f ? lPixels.width / lPixels.height : 1f;
            }
            set { mAspect = value; }
        }

        public Matrix4x4 projectionMatrix
        {
            get
            {
                if (mHasProjection)
                {
                    return mProjection;
                }
                Matrix4x4 lM = Matrix4x4.zero;
                float n = nearClipPlane;
                float f = farClipPlane;
                if (orthographic)
                {
                    lM.m00 = 1f / (orthographicSize * aspect);
                    lM.m11 = 1f / orthographicSize;
                    lM.m22 = -2f / (f - n);
                    lM.m23 = -(f + n) / (f - n);
                    lM.m33 = 1f;
                }
                else
                {
                    float lCot = 1f / Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
                    lM.m00 = lCot / aspect;
                    lM.m11 = lCot;
                    lM.m22 = -(f + n) / (f - n);
                    lM.m23 = -2f * f * n / (f - n);
                    lM.m32 = -1f;
                }
                return lM;
            }
            set
            {
                mProjection = value;
                mHasProjection = true;
            }
        }

        public void Render()
        {
        }

        // Half the view's width and height at distance aDepth in front of the camera.
        private Vector2 HalfExtents(float aDepth)
        {
            float lHalfHeight = orthographic ? orthographicSize : Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad) * aDepth;
            return new Vector2(lHalfHeight * aspect, lHalfHeight);
        }

        /// <summary>
        /// Works from fieldOfView or orthographicSize and never from projectionMatrix, so a matrix
        /// set through that property changes none of the point and ray conversions here, unlike
        /// Unity, where they use the camera's projection.
        /// </summary>
        public Vector3 WorldToViewportPoint(Vector3 aPosition)
        {
            Vector3 lLocal = Quaternion.Inverse(transform.rotation) * (aPosition - transform.position);
            Vector2 lHalf = HalfExtents(lLocal.z);
            if (lHalf.x == 0f || lHalf.y == 0f)
            {
                return new Vector3(0.5f, 0.5f, lLocal.z);
            }
            return new Vector3(0.5f + lLocal.x / (2f * lHalf.x), 0.5f + lLocal.y / (2f * lHalf.y), lLocal.z);
        }

        public Vector3 ViewportToWorldPoint(Vector3 aPosition)
        {
            Vector2 lHalf = HalfExtents(aPosition.z);
            Vector3 lLocal = new Vector3((aPosition.x - 0.5f) * 2f * lHalf.x, (aPosition.y - 0.5f) * 2f * lHalf.y, aPosition.z);
            return transform.position + transform.rotation * lLocal;
        }

        public Vector3 ViewportToScreenPoint(Vector3 aPosition)
        {
            Rect lPixels = pixelRect;
            return new Vector3(lPixels.x + aPosition.x * lPixels.width, lPixels.y + aPosition.y * lPixels.height, aPosition.z);
        }

        public Vector3 ScreenToViewportPoint(Vector3 aPosition)
        {
            Rect lPixels = pixelRect;
            return new Vector3((aPosition.x - lPixels.x) / lPixels.width, (aPosition.y - lPixels.y) / lPixels.height, aPosition.z);
        }

        public Vector3 WorldToScreenPoint(Vector3 aPosition)
        {
            return ViewportToScreenPoint(WorldToViewportPoint(aPosition));
        }

        public Vector3 ScreenToWorldPoint(Vector3 aPosition)
        {
            return ViewportToWorldPoint(ScreenToViewportPoint(aPosition));
        }

        // A ray from the near plane through the viewport point.
        public Ray ViewportPointToRay(Vector3 aPosition)
        {
            Vector3 lOrigin = ViewportToWorldPoint(new Vector3(aPosition.x, aPosition.y, nearClipPlane));
            Vector3 lDirection = orthographic ? transform.forward : lOrigin - transform.position;
            return new Ray(lOrigin, lDirection);
        }

        public Ray ScreenPointToRay(Vector3 aPosition)
        {
            return ViewportPointToRay(ScreenToViewportPoint(aPosition));
        }
    }
}

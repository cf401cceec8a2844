using System.Runtime.CompilerServices;

namespace UnityEngine
{
    // Creates and renders from a viewpoint
    public partial class Camera :  Behaviour {
        /// <summary>
        /// These clear flags are private and no member shown reads them, so their values only
        /// matter to code inside this class.
        /// </summary>
        private const int kClearColor = 16384;
        private const int kClearDepth = 256;
        private const int kDontClear = 0;

        /// <summary>
        /// Every extern takes the camera as an explicit first argument, so the native side must
        /// resolve which camera a call acts on from that reference.
        /// </summary>
        private static partial float Internal_GetFov(Camera selfReference);
        private static partial void Internal_SetFov(Camera selfReference, float value);
        private static partial float Internal_GetNear(Camera selfReference);
        private static partial void Internal_SetNear(Camera selfReference, float value);
        private static partial float Internal_GetOrthoSize(Camera selfReference);
        private static partial void Internal_SetOrthoSize(Camera selfReference, float value);
        private static partial float Internal_GetDepth(Camera selfReference);
        private static partial void Internal_SetDepth(Camera selfReference, float value);
        private static partial float Internal_GetAspect(Camera selfReference);
        private static partial int Internal_GetCullingMask(Camera selfReference);
        private static partial void Internal_SetCullingMask(Camera selfReference, int value);
        private static partial Color Internal_GetBackgroundColor(Camera selfReference);
        private static partial void Internal_SetBackgroundColor(Camera selfReference, Color value);
        private static partial Rect Internal_GetNormalizedViewportRect(Camera selfReference);
        private static partial void Internal_SetNormalizedViewportRect(Camera selfReference, Rect value);
        private static partial bool Internal_IsOrthoGraphic(Camera selfReference);
        private static partial void Internal_SetIsOrthoGraphic(Camera selfReference, bool value);
        private static partial Matrix4x4 Internal_GetWorldToCameraMatrix(Camera selfReference);
        private static partial void Internal_SetWorldToCameraMatrix(Camera selfReference, Matrix4x4 value);
        private static partial Matrix4x4 Internal_GetCameraToWorldMatrix(Camera selfReference);
        private static partial Matrix4x4 Internal_GetProjectionMatrix(Camera selfReference);
        private static partial void Internal_SetProjectionMatrix(Camera selfReference, Matrix4x4 value);
        private static partial void Internal_ResetWorldToCameraMatrix(Camera selfReference);
        private static partial void Internal_ResetProjectionMatrix(Camera selfReference);
        private static partial Vector3 Internal_GetVelocity(Camera selfReference);
        private static partial Vector3 Internal_WorldToScreenPoint(Camera selfReference, Vector3 p);
        private static partial Vector3 Internal_WorldToViewportPoint(Camera selfReference, Vector3 p);
        private static partial Vector3 Internal_ViewportToWorldPoint(Camera selfReference, Vector3 p);
        private static partial Vector3 Internal_ScreenToWorldPoint(Camera selfReference, Vector3 p);
        private static partial Vector3 Internal_ScreenToViewportPoint(Camera selfReference, Vector3 p);
        private static partial Vector3 Internal_ViewportToScreenPoint(Camera selfReference, Vector3 p);
        private static partial Ray Internal_ViewportPointToRay(Camera selfReference, Vector3 p);
        private static partial float Internal_GetScreenWidth(Camera selfReference);
        private static partial float Internal_GetScreenHeight(Camera selfReference);
        /// <summary>
        /// Static and takes no camera, unlike every other camera call here.
        /// </summary>
        private static partial Camera Internal_GetCurrent();

        // Resets the camera transformation matrix to the inverse cameras world matrix
        public void ResetWorldToCameraMatrix()
        {
            Internal_ResetWorldToCameraMatrix(this);
        }
        
        // Resets the camera projection matrix to a perspective projection 
        public void ResetProjectionMatrix()
        {
            Internal_ResetProjectionMatrix(this);
        }
        
        // Transforms /p/ from world space into screen space.
        public Vector3 WorldToScreenPoint(Vector3 p)
        {
            return Internal_WorldToScreenPoint(this, p);
        }

        // Transforms /p/ /position/ from world space into viewport space.
        public Vector3 WorldToViewportPoint(Vector3 p)
        {
            return Internal_WorldToViewportPoint(this, p);
        }
        // Transforms /p/ from viewport space into world space.
        public Vector3 ViewportToWorldPoint(Vector3 p)
        {
            return Internal_ViewportToWorldPoint(this, p);
        }
        // Transforms /p/ from screen space into world space.
        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            return Internal_ScreenToWorldPoint(this, p);
        }
        // Transforms /p/ from screen space into viewport space.
        public Vector3 ScreenToViewportPoint(Vector3 p)
        {
            return Internal_ScreenToViewportPoint(this, p);
        }
        // Transforms /p/ from viewport space into screen space.
        public Vector3 ViewportToScreenPoint(Vector3 p)
        {
            return Internal_ViewportToScreenPoint(this, p);
        }
        // Returns a ray going from camera through a viewport position.
        public Ray ViewportPointToRay(Vector3 p)
        {
            return Internal_ViewportPointToRay(this, p);
        }
        // Width of the rendering target area in pixels
        public float GetScreenWidth()
        {
            return Internal_GetScreenWidth(this);
        }

        // Height of the rendering target area in pixels
        public float GetScreenHeight()
        {
            return Internal_GetScreenHeight(this);
        }
        
        /// <summary>
        /// Returns whatever the engine reports as the current camera. Nothing here checks it for
        /// null.
        /// </summary>
        public static Camera GetCurrent()
        {
            return Internal_GetCurrent();
        }

        // Returns a ray going from camera through a screen point.
        public Ray ScreenPointToRay(Vector3 p)
        {
            // The declaration of this extern sits after the method, unlike the block at the top of
            // the class. Order has no effect in C#.
            return Internal_ScreenPointToRay(this, p);
        }
        private static partial Ray Internal_ScreenPointToRay(Camera selfReference, Vector3 p);

        // Camera's field of view
        public float fov
        {
            // Each get or set is one native call with no caching, so a read straight after a write
            // reflects whatever the engine stored.
            get
            {
                return Internal_GetFov(this);
            }
            set
            {
                Internal_SetFov(this, value);
            }
        }

        // Camera's near plane
        public float near
        {
            get
            {
                return Internal_GetNear(this);
            }
            set
            {
                Internal_SetNear(this, value);
            }
        }

        // Camera's half-size when in orthographic mode
        public float orthoSize
        {
            get
            {
                return Internal_GetOrthoSize(this);
            }
            set
            {
                Internal_SetOrthoSize(this, value);
            }
        }
        // [State] Camera's depth
        public float depth
        {
            get
            {
                return Internal_GetDepth(this);
            }
            set
            {
                Internal_SetDepth(this, value);
            }
        }
        // Readonly aspect ratio (width divided by height).
        public float aspect
        {
            get
            {
                return Internal_GetAspect(this);
            }
        }
        // This is used to render parts of the scene selectively.
        public int cullingMask
        {
            get
            {
                return Internal_GetCullingMask(this);
            }
            set
            {
                Internal_SetCullingMask(this, value);
            }
        }
        /// <summary>
        /// Color is passed by value across the native boundary, so changing a returned Color does
        /// nothing until it is assigned back.
        /// </summary>
        public Color backgroundColor
        {
            get
            {
                return Internal_GetBackgroundColor(this);
            }
            set
            {
                Internal_SetBackgroundColor(this, value);
            }
        }
        
        
        // Normalized viewport rectangle of the camera.
        public Rect rect
        {
            get
            {
                return Internal_GetNormalizedViewportRect(this);
            }
            set
            {
                Internal_SetNormalizedViewportRect(this, value);
            }
        }

        // Is the camera orthographic (true) or perspective (false)?
        public bool isOrthoGraphic
        {
            get
            {
                return Internal_IsOrthoGraphic(this);
            }
            set
            {
                Internal_SetIsOrthoGraphic(this, value);
            }
        }
        
        // Transformation matrix that transforms from world to camera space.
        public Matrix4x4 worldToCameraMatrix
        {
            get
            {
                return Internal_GetWorldToCameraMatrix(this);
            }
            set
            {
                Internal_SetWorldToCameraMatrix(this, value);
            }
        }

        // Readonly transformation matrix that transforms from camera to world space.
        public Matrix4x4 cameraToWorldMatrix
        {
            get
            {
                return Internal_GetCameraToWorldMatrix(this);
            }
        }
        // Matrix that describes the cameras projection space.
        public Matrix4x4 projectionMatrix
        {
            get
            {
                return Internal_GetProjectionMatrix(this);
            }
            set
            {
                Internal_SetProjectionMatrix(this, value);
            }
        }
        // [Returns] The camera's real world velocity (approximate, based on change since last frame)
        public Vector3 velocity
        {
            get
            {
                return Internal_GetVelocity(this);
            }
        }
    }
}

// Stand-in for the engine's native side of Camera: settings, matrices and point mapping, no pixels.
namespace UnityEngine
{
	public partial class Camera
	{
		// The camera the frame is rendering: set by the frame while it sends PreRender/Render/PostRender.
		internal static Camera Internal_Current;

		internal float m_Fov = 60f, m_Near = 0.3f, m_Far = 1000f, m_OrthoSize = 10f, m_Depth;
		internal int m_CullingMask = -1;
		internal Color m_BackgroundColor = new Color(0.19f, 0.3f, 0.47f, 1f);
		internal Rect m_Rect = FullRect();
		internal bool m_Ortho;
		internal Matrix4x4 m_WorldToCamera, m_Projection;
		internal bool m_WorldToCameraSet, m_ProjectionSet;
		// Position and time when velocity was last worked out, and the answer then.
		internal Vector3 m_LastPosition, m_Velocity;
		internal float m_LastTime = -1f;

		static Rect FullRect()
		{
			Rect r = new Rect();
			r.xMax = 1f;
			r.yMax = 1f;
			return r;
		}

		// Size of the target being drawn into: the active render texture, else the screen.
		static float TargetWidth() { return RenderTexture.active != null ? RenderTexture.active.Internal_Width : Screen.width; }
		static float TargetHeight() { return RenderTexture.active != null ? RenderTexture.active.Internal_Height : Screen.height; }

		Matrix4x4 WorldToCamera()
		{
			if (m_WorldToCameraSet)
				return m_WorldToCamera;
			// Camera space looks down -z: the transform's inverse with z flipped (row 2).
			Matrix4x4 m = Matrix4x4.Inverse(transform.localToWorldMatrix);
			for (int c = 0; c < 4; c++)
				m[2 + 4 * c] = -m[2 + 4 * c];
			return m;
		}

		Matrix4x4 Projection()
		{
			if (m_ProjectionSet)
				return m_Projection;
			// The target's shape while this camera draws into it; the screen's otherwise.
			float aspect = Internal_Current == this ? TargetWidth() / TargetHeight() : (float)Screen.width / Screen.height;
			if (!m_Ortho)
				return Matrix4x4.Perspective(m_Fov, aspect, m_Near, m_Far);
			Matrix4x4 m = Matrix4x4.zero;
			m.m00 = 1f / (m_OrthoSize * aspect);
			m.m11 = 1f / m_OrthoSize;
			m.m22 = -2f / (m_Far - m_Near);
			m.m23 = -(m_Far + m_Near) / (m_Far - m_Near);
			m.m33 = 1f;
			return m;
		}

		// Camera-space point seen at viewport (x, y) that lies v.z in front of the camera.
		Vector3 ViewportToCamera(Vector3 v)
		{
			Matrix4x4 inv = Matrix4x4.Inverse(Projection());
			float nx = v.x * 2f - 1f, ny = v.y * 2f - 1f;
			Vector3 a = inv.MultiplyPoint(new Vector3(nx, ny, -1f));
			Vector3 b = inv.MultiplyPoint(new Vector3(nx, ny, 1f));
			float t = (-v.z - a.z) / (b.z - a.z);
			return a + (b - a) * t;
		}

		private static partial float Internal_GetFov(Camera selfReference) { return selfReference.m_Fov; }
		private static partial void Internal_SetFov(Camera selfReference, float value) { selfReference.m_Fov = value; }
		private static partial float Internal_GetNear(Camera selfReference) { return selfReference.m_Near; }
		private static partial void Internal_SetNear(Camera selfReference, float value) { selfReference.m_Near = value; }
		private static partial float Internal_GetOrthoSize(Camera selfReference) { return selfReference.m_OrthoSize; }
		private static partial void Internal_SetOrthoSize(Camera selfReference, float value) { selfReference.m_OrthoSize = value; }
		private static partial float Internal_GetDepth(Camera selfReference) { return selfReference.m_Depth; }
		private static partial void Internal_SetDepth(Camera selfReference, float value) { selfReference.m_Depth = value; }
		private static partial float Internal_GetAspect(Camera selfReference) { return TargetWidth() / TargetHeight(); }
		private static partial int Internal_GetCullingMask(Camera selfReference) { return selfReference.m_CullingMask; }
		private static partial void Internal_SetCullingMask(Camera selfReference, int value) { selfReference.m_CullingMask = value; }
		private static partial Color Internal_GetBackgroundColor(Camera selfReference) { return selfReference.m_BackgroundColor; }
		private static partial void Internal_SetBackgroundColor(Camera selfReference, Color value) { selfReference.m_BackgroundColor = value; }
		private static partial Rect Internal_GetNormalizedViewportRect(Camera selfReference) { return selfReference.m_Rect; }
		private static partial void Internal_SetNormalizedViewportRect(Camera selfReference, Rect value) { selfReference.m_Rect = value; }
		private static partial bool Internal_IsOrthoGraphic(Camera selfReference) { return selfReference.m_Ortho; }
		private static partial void Internal_SetIsOrthoGraphic(Camera selfReference, bool value) { selfReference.m_Ortho = value; }
		private static partial Matrix4x4 Internal_GetWorldToCameraMatrix(Camera selfReference) { return selfReference.WorldToCamera(); }
		private static partial void Internal_SetWorldToCameraMatrix(Camera selfReference, Matrix4x4 value)
		{
			selfReference.m_WorldToCamera = value;
			selfReference.m_WorldToCameraSet = true;
		}
		private static partial Matrix4x4 Internal_GetCameraToWorldMatrix(Camera selfReference) { return Matrix4x4.Inverse(selfReference.WorldToCamera()); }
		private static partial Matrix4x4 Internal_GetProjectionMatrix(Camera selfReference) { return selfReference.Projection(); }
		private static partial void Internal_SetProjectionMatrix(Camera selfReference, Matrix4x4 value)
		{
			selfReference.m_Projection = value;
			selfReference.m_ProjectionSet = true;
		}
		private static partial void Internal_ResetWorldToCameraMatrix(Camera selfReference) { selfReference.m_WorldToCameraSet = false; }
		private static partial void Internal_ResetProjectionMatrix(Camera selfReference) { selfReference.m_ProjectionSet = false; }

		// Movement since the last time it was asked over the game time between (once per frame time).
		private static partial Vector3 Internal_GetVelocity(Camera selfReference)
		{
			Camera c = selfReference;
			Vector3 p = c.transform.position;
			float now = Time.time;
			if (c.m_LastTime < 0f)
				c.m_Velocity = Vector3.zero;
			else if (now > c.m_LastTime)
				c.m_Velocity = (p - c.m_LastPosition) * (1f / (now - c.m_LastTime));
			else
				return c.m_Velocity;
			c.m_LastPosition = p;
			c.m_LastTime = now;
			return c.m_Velocity;
		}

		private static partial Vector3 Internal_WorldToScreenPoint(Camera selfReference, Vector3 p)
		{
			return Internal_ViewportToScreenPoint(selfReference, Internal_WorldToViewportPoint(selfReference, p));
		}
		private static partial Vector3 Internal_WorldToViewportPoint(Camera selfReference, Vector3 p)
		{
			Vector3 c = selfReference.WorldToCamera().MultiplyPoint(p);
			Vector3 n = selfReference.Projection().MultiplyPoint(c);
			return new Vector3((n.x + 1f) * 0.5f, (n.y + 1f) * 0.5f, -c.z);
		}
		private static partial Vector3 Internal_ViewportToWorldPoint(Camera selfReference, Vector3 p)
		{
			return Matrix4x4.Inverse(selfReference.WorldToCamera()).MultiplyPoint(selfReference.ViewportToCamera(p));
		}
		private static partial Vector3 Internal_ScreenToWorldPoint(Camera selfReference, Vector3 p)
		{
			return Internal_ViewportToWorldPoint(selfReference, Internal_ScreenToViewportPoint(selfReference, p));
		}
		/// <summary>
		/// Divides by the whole target and ignores the viewport rect m_Rect, unlike Unity, which
		/// maps the camera's own pixel rect to 0..1, so a camera with a partial rect gets other
		/// answers here.
		/// </summary>
		private static partial Vector3 Internal_ScreenToViewportPoint(Camera selfReference, Vector3 p)
		{
			return new Vector3(p.x / TargetWidth(), p.y / TargetHeight(), p.z);
		}
		/// <summary>
		/// Scales to the whole target and ignores m_Rect, unlike Unity, which maps 0..1 onto the
		/// camera's pixel rect.
		/// </summary>
		private static partial Vector3 Internal_ViewportToScreenPoint(Camera selfReference, Vector3 p)
		{
			return new Vector3(p.x * TargetWidth(), p.y * TargetHeight(), p.z);
		}
		// From the camera (depth 0 on the line of sight) through the point.
		private static partial Ray Internal_ViewportPointToRay(Camera selfReference, Vector3 p)
		{
			// The ray starts at depth 0, on the camera's own plane, unlike Unity, which starts it
			// on the near clip plane.
			Vector3 from = Internal_ViewportToWorldPoint(selfReference, new Vector3(p.x, p.y, 0f));
			Vector3 to = Internal_ViewportToWorldPoint(selfReference, new Vector3(p.x, p.y, 1f));
			return new Ray(from, to - from);
		}
		private static partial Ray Internal_ScreenPointToRay(Camera selfReference, Vector3 p)
		{
			return Internal_ViewportPointToRay(selfReference, Internal_ScreenToViewportPoint(selfReference, p));
		}
		private static partial float Internal_GetScreenWidth(Camera selfReference) { return TargetWidth(); }
		private static partial float Internal_GetScreenHeight(Camera selfReference) { return TargetHeight(); }
		private static partial Camera Internal_GetCurrent() { return Internal_Current; }
	}
}

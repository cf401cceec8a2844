/*
 * Drives a camera that renders the source camera's view mirrored in this object's plane into
 * texture. It can optionally use an oblique near plane so nothing on the far side of the mirror is
 * drawn. PreRender and PostRender must run as a pair: the first sets the active texture and face
 * winding and zeroes pixel lights, and the second restores all three. PostRender also publishes
 * "_RefTex" for the material. LateUpdate decides whether the camera is enabled at all.
 */
using UnityEngine;

public class ReflectionRenderTexture : MonoBehaviour
{
	public bool m_UseObliqueClipping = true;

	public RenderTexture texture;

	public Camera m_SourceCamera;

	public float m_ClipPlaneOffset;

	private Vector4 m_ReflectionPlane;

	private int m_CachedPixelLights;

	private bool ShouldReflect()
	{
		return m_SourceCamera != null;
	}

	/// <summary>
	/// Builds I − 2nnᵀ with translation −2dn for a unit normal n and offset d. Example: for the
	/// plane y = 0 with n = (0,1,0) and d = 0, m11 is −1, which flips y.
	/// </summary>
	private void CalculateReflectionMatrix(ref Matrix4x4 reflectionMatrix, Vector4 adPlaneEq)
	{
		reflectionMatrix.m00 = 1f - 2f * adPlaneEq[0] * adPlaneEq[0];
		reflectionMatrix.m01 = -2f * adPlaneEq[0] * adPlaneEq[1];
		reflectionMatrix.m02 = -2f * adPlaneEq[0] * adPlaneEq[2];
		reflectionMatrix.m03 = -2f * adPlaneEq[3] * adPlaneEq[0];
		reflectionMatrix.m10 = -2f * adPlaneEq[1] * adPlaneEq[0];
		reflectionMatrix.m11 = 1f - 2f * adPlaneEq[1] * adPlaneEq[1];
		reflectionMatrix.m12 = -2f * adPlaneEq[1] * adPlaneEq[2];
		reflectionMatrix.m13 = -2f * adPlaneEq[3] * adPlaneEq[1];
		reflectionMatrix.m20 = -2f * adPlaneEq[2] * adPlaneEq[0];
		reflectionMatrix.m21 = -2f * adPlaneEq[2] * adPlaneEq[1];
		reflectionMatrix.m22 = 1f - 2f * adPlaneEq[2] * adPlaneEq[2];
		reflectionMatrix.m23 = -2f * adPlaneEq[3] * adPlaneEq[2];
		reflectionMatrix.m30 = 0f;
		reflectionMatrix.m31 = 0f;
		reflectionMatrix.m32 = 0f;
		reflectionMatrix.m33 = 1f;
	}

	private void LateUpdate()
	{
		bool flag = false;
		// PlayerPrefs.GetInt returns 0 for a missing key. With no "ExpensiveWater" setting saved,
		// a running player therefore keeps the camera off.
		if (!RenderTexture.enabled)
		{
			flag = true;
		}
		else if (PlayerPrefs.GetInt("ExpensiveWater") == 0 && Application.isPlayer)
		{
			flag = true;
		}
		else if (!Graphics.supportsVertexProgram)
		{
			flag = true;
		}
		if (flag)
		{
			base.camera.enabled = false;
		}
		else if (texture == null)
		{
			base.camera.enabled = false;
			Debug.Log("No Render texture assigned! Disabling camera!");
		}
		else
		{
			base.camera.enabled = true;
		}
	}

	private void CalculateTextureMatrix(ref Matrix4x4 reflectionMatrix)
	{
		reflectionMatrix.m00 = 128f;
		reflectionMatrix.m01 = 0f;
		reflectionMatrix.m02 = 0f;
		reflectionMatrix.m03 = 128f;
		reflectionMatrix.m10 = 0f;
		reflectionMatrix.m11 = -128f;
		reflectionMatrix.m12 = 0f;
		reflectionMatrix.m13 = 128f;
		reflectionMatrix.m20 = 0f;
		reflectionMatrix.m21 = 0f;
		reflectionMatrix.m22 = 0.5f;
		reflectionMatrix.m23 = 0.5f;
		reflectionMatrix.m30 = 0f;
		reflectionMatrix.m31 = 0f;
		reflectionMatrix.m32 = 0f;
		reflectionMatrix.m33 = 1f;
		// The fixed scale and bias are applied after the source camera's projection and view and
		// this object's local-to-world transform. This maps this object's local points to scaled,
		// biased source-camera clip coordinates.
		reflectionMatrix = reflectionMatrix * m_SourceCamera.projectionMatrix * m_SourceCamera.worldToCameraMatrix * base.transform.localToWorldMatrix;
	}

	private void PreRender()
	{
		RenderTexture.active = texture;
		if (ShouldReflect())
		{
			GL.FrontFace(2305);
		}
		else
		{
			GL.FrontFace(2304);
		}
		if (ShouldReflect())
		{
			// The mirror is this object's plane (its up axis through its position); the camera views
			// the source camera's world reflected in it.
			Vector3 normal = base.transform.TransformDirection(Vector3.up);
			// Setting w = −dot(n, position) makes every point x on the plane satisfy dot(n, x) + w
			// = 0.
			m_ReflectionPlane = new Vector4(normal.x, normal.y, normal.z, -Vector3.Dot(normal, base.transform.position));
			Matrix4x4 reflection = Matrix4x4.zero;
			CalculateReflectionMatrix(ref reflection, m_ReflectionPlane);
			// The reflection is applied to world points before the source view, so the camera sees
			// the mirrored world from the source viewpoint.
			base.camera.worldToCameraMatrix = m_SourceCamera.worldToCameraMatrix * reflection;
			if (m_UseObliqueClipping)
			{
				// Planes move between spaces by the inverse-transpose of the point transform.
				// Adding m_ClipPlaneOffset to w first shifts the clip plane along its normal.
				Matrix4x4 matrix4x = Matrix4x4.Transpose(Matrix4x4.Inverse(base.camera.worldToCameraMatrix));
				Vector4 vector = m_ReflectionPlane;
				vector.w += m_ClipPlaneOffset;
				Vector4 clipPlane = matrix4x * vector;
				Matrix4x4 projection = m_SourceCamera.projectionMatrix;
				CalculateObliqueMatrix(ref projection, clipPlane);
				base.camera.projectionMatrix = projection;
			}
			else
			{
				base.camera.projectionMatrix = m_SourceCamera.projectionMatrix;
			}
		}
		else
		{
			base.camera.ResetProjectionMatrix();
		}
		// Pixel lights are cached and zeroed for the reflection render, then restored in
		// PostRender.
		m_CachedPixelLights = Light.pixelLightCount;
		Light.pixelLightCount = 0;
	}

	private void PostRender()
	{
		GL.FrontFace(2304);
		Light.pixelLightCount = m_CachedPixelLights;
		RenderTexture.active = null;
		// This undoes the oblique projection so the camera's projection matches the source
		// camera's again.
		if (ShouldReflect() && m_UseObliqueClipping)
		{
			base.camera.projectionMatrix = m_SourceCamera.projectionMatrix;
		}
		if (m_SourceCamera != null)
		{
			Matrix4x4 zero = Matrix4x4.zero;
			CalculateTextureMatrix(ref zero);
			base.renderer.material.SetMatrix("_RefTex", zero);
		}
	}

	private static float sgn(float a)
	{
		if (a > 0f)
		{
			return 1f;
		}
		if (a < 0f)
		{
			return -1f;
		}
		// A zero component yields 0, which drops its projection term in the corner estimate.
		return 0f;
	}

	/// <summary>
	/// Replaces the third row of a column-major projection (indices 2, 6, 10, 14) so its near plane
	/// becomes the camera-space clipPlane. The corner vector picks the far frustum corner on the
	/// plane's side, and scaling clipPlane by 2 / dot(clipPlane, vector) keeps the far plane
	/// reaching that corner.
	/// </summary>
	private static void CalculateObliqueMatrix(ref Matrix4x4 projection, Vector4 clipPlane)
	{
		Vector4 vector = default(Vector4);
		vector.x = (sgn(clipPlane.x) + projection[8]) / projection[0];
		vector.y = (sgn(clipPlane.y) + projection[9]) / projection[5];
		vector.z = -1f;
		vector.w = (1f + projection[10]) / projection[14];
		Vector4 vector2 = clipPlane * (2f / Vector4.Dot(clipPlane, vector));
		projection[2] = vector2.x;
		projection[6] = vector2.y;
		projection[10] = vector2.z + 1f;
		projection[14] = vector2.w;
	}
}

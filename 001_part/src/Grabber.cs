/*
 * Copies the screen area around this object from the current render target into a shared 192×192
 * render texture and publishes it as the global spherical texture _GrabTexture. Render builds the
 * texture and a copy material through Setup when they are missing. It then draws a quad whose
 * texture coordinates span the object's viewport footprint.
 */
using UnityEngine;

public class Grabber : MonoBehaviour {
	/// <summary>
	/// Shared by all instances and created once; DontDestroyOnLoad keeps them across scene loads.
	/// </summary>
	static Material m_CopyMaterial;
	static RenderTexture tex;
	int width = 192;
	int height = 192;
	public float radius = 0.3f;

	void Setup () {

		// Texture to be grabbed from the screen
		if (tex == null)
		{
			tex = new RenderTexture(width, height, 0);
			Application.DontDestroyOnLoad(tex);
			tex.Create();

			// Set up a special "spherical" texture that is readable inside shaders
			tex.SetGlobalProperty("_GrabTexture");
			Texture.SetSpherical("_GrabTexture");
		}
		
		// A material that blits a source texture onto active render texture
		if (m_CopyMaterial == null)
		{
			m_CopyMaterial = Material.Create(
				"Shader \"CopyMater\" {\n"+
				"\tSubShader { Pass {\n "+
				"\t\tZTest Always Cull Off ZWrite Off\n"+
				"\t\tSetTexture [RenderTex] { combine texture }\t}}\n"+
				"}");
			Application.DontDestroyOnLoad(m_CopyMaterial);
		}
	}
	
	void Render () {

		// When render textures are off (quality below 2 in ApplySettings), the shared texture is
		// destroyed and nulled, so Setup recreates it once they are back on.
		if (!RenderTexture.enabled)
		{
			GameObject.DestroyObject(tex);
			tex = null;
			return;
		}
		
		Setup();
		
		RenderTexture oldTarget = RenderTexture.active;
		
		Camera thisCamera = Camera.GetCurrent();
		// Copying needs both the grab texture and an active target to read from.
		if(tex != null && oldTarget != null && thisCamera.GetScreenWidth() != 256)
		{
			RenderTexture.active = tex;
			oldTarget.SetGlobalProperty("RenderTex");
			
			Vector3 point = transform.position;
			Vector3 viewPoint = thisCamera.WorldToViewportPoint(point);
			Matrix4x4 worldToView = thisCamera.worldToCameraMatrix;
			// Dividing the world radius by the view-space depth gives a viewport half-size that
			// shrinks with distance. Camera-space z is negative in front of the camera, so the
			// minus sign makes offset positive, e.g. radius 0.3 at depth -3 gives 0.1.
			float offset = -this.radius / worldToView.MultiplyPoint(point).z;
			// Remaps on-screen y from 0–1 into 0.25–0.75 before the 1 - y flip below.
			viewPoint.y = (viewPoint.y + 0.5f) * 0.5f;
			float xMin = Mathf.Clamp(viewPoint.x - offset, 0.0f, 1.0f);
			float xMax = Mathf.Clamp(viewPoint.x + offset, 0.0f, 1.0f);
			float yMin = Mathf.Clamp(1.0f - viewPoint.y - offset, 0.0f, 1.0f);
			float yMax = Mathf.Clamp(1.0f - viewPoint.y + offset, 0.0f, 1.0f);
			
			m_CopyMaterial.SetPass(0);
			GL.PushMatrix();
			GL.LoadOrtho();
			GL.Begin(GL.QUADS);
			GL.TexCoord2(xMin, yMin); GL.Vertex3(1, 1, 0.1f);
			GL.TexCoord2(xMax, yMin); GL.Vertex3(0, 1, 0.1f);
			GL.TexCoord2(xMax, yMax); GL.Vertex3(0, 0, 0.1f);
			GL.TexCoord2(xMin, yMax); GL.Vertex3(1, 0, 0.1f);
			GL.End();
			GL.PopMatrix();
			
			// The previous target is restored before _GrabTexture is published again, so later
			// rendering goes back to where it was.
			RenderTexture.active = oldTarget;
			
			// Set up a special "spherical" texture that is readable inside shaders
			tex.SetGlobalProperty("_GrabTexture");
			Texture.SetSpherical("_GrabTexture");
		}
	}
}

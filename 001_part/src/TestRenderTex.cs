/*
 * Creates one RenderTexture on the first PreRender, sized 640×480 divided by m_TextureScale with
 * 16 depth bits, and registers it globally as "RenderTex". For example, a scale of 2 gives
 * 320×240. PreRender makes it active, PostRender clears it, and RemoveFromManager destroys it.
 */
using System;
using UnityEngine;

public class TestRenderTex : MonoBehaviour
{
	public int m_TextureScale = 1;

	private RenderTexture handle;

	private void PreRender()
	{
		if (handle == null)
		{
			float num = 640f;
			float num2 = 480f;
			handle = new RenderTexture((int)(num / (float)m_TextureScale), (int)(num2 / (float)m_TextureScale), 16);
			handle.SetGlobalProperty("RenderTex");
		}
		RenderTexture.active = handle;
	}

	private void PostRender()
	{
		RenderTexture.active = null;
	}

	private void AddToManager()
	{
	}

	private void RemoveFromManager()
	{
		UnityEngine.Object.DestroyObject(handle);
	}
}

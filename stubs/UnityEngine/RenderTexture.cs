// Stand-in for the engine: a render target texture, state only (no pixels).
namespace UnityEngine
{
	public class RenderTexture : Texture
	{
		// Where rendering goes (null: the screen); whether render textures may be used at all.
		public static RenderTexture active;
		public static bool enabled = true;

		internal int Internal_Width, Internal_Height, Internal_Depth;
		internal bool Internal_Created;

		public RenderTexture(int width, int height, int depth)
		{
			Internal_Width = width;
			Internal_Height = height;
			Internal_Depth = depth;
		}

		public void Create() { Internal_Created = true; }
		public void SetBorderColor(Color color) { }
		// Publishes this texture as the global shader texture of that name.
		public void SetGlobalProperty(string name) { ShaderProperties.SetTexture(name, this); }
	}
}

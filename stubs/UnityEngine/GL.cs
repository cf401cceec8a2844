// Stand-in for the engine: immediate-mode drawing, recorded as the draws and the state they read (no pixels).
namespace UnityEngine
{
	public static class GL
	{
		public const int QUADS = 7;

		internal static int Internal_FrontFace = 2304, Internal_BlendDst;
		internal static Color[] Internal_UnitColors = new Color[8];
		// This frame's primitives: the target drawn into (null: the screen), the active material, the blend.
		internal static System.Collections.Generic.List<(RenderTexture target, Material material, int blend)> Internal_Draws = new System.Collections.Generic.List<(RenderTexture, Material, int)>();

		public static void Begin(int mode) { }
		public static void End() { Internal_Draws.Add((RenderTexture.active, Material.Internal_ActiveMaterial, Internal_BlendDst)); }
		public static void Vertex3(float x, float y, float z) { }
		public static void TexCoord2(float x, float y) { }
		public static void MultiTexCoord2(int unit, float x, float y) { }
		public static void MultiTexColor(int unit, Color color)
		{
			if (unit >= Internal_UnitColors.Length)
				System.Array.Resize(ref Internal_UnitColors, unit + 1);
			Internal_UnitColors[unit] = color;
		}
		public static void LoadOrtho() { }
		public static void PushMatrix() { }
		public static void PopMatrix() { }
		// 2304: clockwise front faces, 2305: counter-clockwise.
		public static void FrontFace(int mode) { Internal_FrontFace = mode; }
		public static void SetAppBlendModes(int src, int dst) { Internal_BlendDst = dst; }
	}
}

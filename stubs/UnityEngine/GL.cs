// Stand-in for the engine: immediate-mode drawing, recorded as counts and state (no pixels).
namespace UnityEngine
{
	public static class GL
	{
		public const int QUADS = 7;

		internal static int Internal_Mode = -1, Internal_Vertices, Internal_Primitives, Internal_MatrixDepth, Internal_FrontFace = 2304;
		internal static int Internal_BlendSrc, Internal_BlendDst;
		internal static bool Internal_Ortho;
		internal static Vector3 Internal_LastVertex;
		internal static float Internal_LastU, Internal_LastV;
		internal static Color[] Internal_UnitColors = new Color[8];
		// This frame's primitives: the target drawn into (null: the screen), the active material, the blend.
		internal static System.Collections.Generic.List<(RenderTexture target, Material material, int blend)> Internal_Draws = new System.Collections.Generic.List<(RenderTexture, Material, int)>();
		static System.Collections.Generic.Stack<bool> s_Ortho = new System.Collections.Generic.Stack<bool>();

		public static void Begin(int mode) { Internal_Mode = mode; }
		public static void End()
		{
			Internal_Mode = -1;
			Internal_Primitives++;
			Internal_Draws.Add((RenderTexture.active, Material.Internal_ActiveMaterial, Internal_BlendDst));
		}
		public static void Vertex3(float x, float y, float z)
		{
			Internal_LastVertex = new Vector3(x, y, z);
			Internal_Vertices++;
		}
		public static void TexCoord2(float x, float y)
		{
			Internal_LastU = x;
			Internal_LastV = y;
		}
		public static void MultiTexCoord2(int unit, float x, float y)
		{
			if (unit == 0)
				TexCoord2(x, y);
		}
		public static void MultiTexColor(int unit, Color color)
		{
			if (unit >= Internal_UnitColors.Length)
				System.Array.Resize(ref Internal_UnitColors, unit + 1);
			Internal_UnitColors[unit] = color;
		}
		public static void LoadOrtho() { Internal_Ortho = true; }
		public static void PushMatrix()
		{
			s_Ortho.Push(Internal_Ortho);
			Internal_MatrixDepth++;
		}
		public static void PopMatrix()
		{
			if (s_Ortho.Count > 0)
				Internal_Ortho = s_Ortho.Pop();
			Internal_MatrixDepth--;
		}
		// 2304: clockwise front faces, 2305: counter-clockwise.
		public static void FrontFace(int mode) { Internal_FrontFace = mode; }
		public static void SetAppBlendModes(int src, int dst)
		{
			Internal_BlendSrc = src;
			Internal_BlendDst = dst;
		}
	}
}

// Stand-in for the engine's native side of Shader: global shader state and shaders made from text.
namespace UnityEngine
{
	public partial class Shader
	{
		internal string Internal_Source = "";
		internal int Internal_PassCount = 1;
		internal static int m_TextureUnitCount = 4;
		internal static int Internal_ClearCount;

		// Named by the first quoted word; passes counted in the first SubShader (at least one).
		internal static Shader Internal_FromSource(string source)
		{
			Shader s = new Shader();
			s.Internal_Source = source ?? "";
			int q = s.Internal_Source.IndexOf('"');
			int q2 = q < 0 ? -1 : s.Internal_Source.IndexOf('"', q + 1);
			if (q2 > q)
				s.name = s.Internal_Source.Substring(q + 1, q2 - q - 1);
			int sub = s.Internal_Source.IndexOf("SubShader");
			if (sub >= 0)
			{
				int next = s.Internal_Source.IndexOf("SubShader", sub + 9);
				string body = next < 0 ? s.Internal_Source.Substring(sub) : s.Internal_Source.Substring(sub, next - sub);
				int n = 0;
				for (int i = body.IndexOf("Pass"); i >= 0; i = body.IndexOf("Pass", i + 4))
					n++;
				s.Internal_PassCount = System.Math.Max(n, 1);
			}
			return s;
		}

		// Clearing the registrations: counted.
		private static partial void Internal_ClearAll() { Internal_ClearCount++; }
		private static partial int Internal_GetTextureUnitCount() { return m_TextureUnitCount; }
		private static partial void Internal_SetTextureUnitCount(int value) { m_TextureUnitCount = value; }
		private static partial void Internal_SetColor(Color color) { }
	}
}

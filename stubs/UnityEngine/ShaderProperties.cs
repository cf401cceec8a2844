// Stand-in for the engine's native side of ShaderProperties: global shader values kept by name.
using System.Collections.Generic;

namespace UnityEngine
{
	public partial class ShaderProperties
	{
		internal static Dictionary<string, float> Internal_Floats = new Dictionary<string, float>();
		internal static Dictionary<string, Texture> Internal_Textures = new Dictionary<string, Texture>();

		private static partial void Internal_SetFloat(string name, float f) { Internal_Floats[name] = f; }
		private static partial void Internal_SetColor(string name, Color color) { }
		private static partial void Internal_SetTexture(string name, Texture tex) { Internal_Textures[name] = tex; }
	}
}

// Stand-in for the engine's native side of Texture: the global texture settings.
using System.Collections.Generic;

namespace UnityEngine
{
	public partial class Texture
	{
		internal static int m_MasterTextureLimit;
		internal static int m_Aniso = EnableAniso;
		// Names of the global textures made spherical.
		internal static HashSet<string> Internal_Spherical = new HashSet<string>();

		private static partial int Internal_GetMasterTextureLimit() { return m_MasterTextureLimit; }
		private static partial void Internal_SetMasterTextureLimit(int value) { m_MasterTextureLimit = value; }
		private static partial int Internal_GetAniso() { return m_Aniso; }
		private static partial void Internal_SetAniso(int value) { m_Aniso = value; }
		private static partial void Internal_SetSpherical(string texname) { Internal_Spherical.Add(texname); }
	}
}

// Stand-in for the engine's native side of Material: named properties kept by name, no pixels.
using System.Collections.Generic;

namespace UnityEngine
{
	public partial class Material
	{
		internal Dictionary<string, Color> Internal_Colors = new Dictionary<string, Color>();
		internal Dictionary<string, Matrix4x4> Internal_Matrices = new Dictionary<string, Matrix4x4>();
		internal Shader m_Shader;
		// The material whose pass is active.
		internal static Material Internal_ActiveMaterial;

		protected internal override Object Internal_CloneAsset()
		{
			Material m = (Material)base.Internal_CloneAsset();
			m.Internal_Colors = new Dictionary<string, Color>(Internal_Colors);
			m.Internal_Matrices = new Dictionary<string, Matrix4x4>(Internal_Matrices);
			return m;
		}

		private static partial void Internal_SetColor(Material selfReference, string name, Color color) { selfReference.Internal_Colors[name] = color; }
		/// <summary>
		/// The texture is dropped here, unlike Unity, where the material keeps it and GetTexture
		/// returns it.
		/// </summary>
		private static partial void Internal_SetTexture(Material selfReference, string name, Texture tex) { }
		private static partial void Internal_SetMatrix(Material selfReference, string name, Matrix4x4 mat) { selfReference.Internal_Matrices[name] = mat; }

		// Colours both have are interpolated; the rest is left as it is.
		private static partial void Internal_Lerp(Material selfReference, Material lhs, Material rhs, float t)
		{
			foreach (string name in new List<string>(lhs.Internal_Colors.Keys))
			{
				Color b;
				if (rhs.Internal_Colors.TryGetValue(name, out b))
					selfReference.Internal_Colors[name] = Color.Lerp(lhs.Internal_Colors[name], b, t);
			}
		}

		private static partial Shader Internal_GetShader(Material selfReference) { return selfReference.m_Shader; }
		private static partial void Internal_SetShader(Material selfReference, Shader value) { selfReference.m_Shader = value; }
		private static partial int Internal_GetPassCount(Material selfReference)
		{
			return selfReference.m_Shader != null ? selfReference.m_Shader.Internal_PassCount : 1;
		}
		private static partial void Internal_SetPass(Material selfReference, int pass)
		{
			Internal_ActiveMaterial = selfReference;
		}
		private static partial Material Internal_Create(string shader)
		{
			Material m = new Material();
			m.m_Shader = Shader.Internal_FromSource(shader);
			m.name = m.m_Shader.name;
			return m;
		}
	}
}

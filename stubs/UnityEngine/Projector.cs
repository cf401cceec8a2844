// Stand-in for the engine's native side of Projector: projection settings, no pixels.
namespace UnityEngine
{
	public partial class Projector
	{
		internal float m_SpotAngle = 30f, m_Near = 0.1f, m_Far = 100f;
		internal Color m_Color = Color.white;
		internal bool m_Ortho;
		internal Light m_Light;
		internal Material m_Material;

		private static partial float Internal_GetSpotAngle(Projector selfReference) { return selfReference.m_SpotAngle; }
		private static partial void Internal_SetSpotAngle(Projector selfReference, float value) { selfReference.m_SpotAngle = value; }
		private static partial float Internal_GetNear(Projector selfReference) { return selfReference.m_Near; }
		private static partial void Internal_SetNear(Projector selfReference, float value) { selfReference.m_Near = value; }
		private static partial float Internal_GetFar(Projector selfReference) { return selfReference.m_Far; }
		private static partial void Internal_SetFar(Projector selfReference, float value) { selfReference.m_Far = value; }
		private static partial Color Internal_GetColor(Projector selfReference) { return selfReference.m_Color; }
		private static partial void Internal_SetColor(Projector selfReference, Color value) { selfReference.m_Color = value; }
		private static partial bool Internal_GetOrtho(Projector selfReference) { return selfReference.m_Ortho; }
		private static partial void Internal_SetOrtho(Projector selfReference, bool value) { selfReference.m_Ortho = value; }
		private static partial Light Internal_GetLight(Projector selfReference) { return selfReference.m_Light; }
		private static partial void Internal_SetLight(Projector selfReference, Light value) { selfReference.m_Light = value; }
		private static partial Material Internal_GetMaterial(Projector selfReference) { return selfReference.m_Material; }
		private static partial void Internal_SetMaterial(Projector selfReference, Material value) { selfReference.m_Material = value; }
	}
}

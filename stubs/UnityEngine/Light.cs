// Stand-in for the engine: a light component, state only.
namespace UnityEngine
{
	public class Light : Behaviour
	{
		// How many lights are drawn per pixel (a quality setting).
		public static int pixelLightCount = 1;
		public float spotAngle = 30f;
	}
}

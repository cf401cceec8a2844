// Stand-in for the engine: what a CoroutineUpdate yields to wait a while of game time.
namespace UnityEngine
{
	public class WaitForSeconds
	{
		internal float m_Seconds;

		public WaitForSeconds(float seconds) { m_Seconds = seconds; }
	}
}

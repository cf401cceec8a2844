// Stand-in for the engine: Behaviour is a component that can be enabled; MonoBehaviour is the
// base of the game's scripts and adds invokes and hierarchy helpers.
namespace UnityEngine
{
	public class Behaviour : GOComponent
	{
		bool m_Enabled = true;
		internal System.Collections.IEnumerator m_Coroutine;
		internal float m_CoroutineWait;

		public bool enabled
		{
			get { return m_Enabled; }
			set
			{
				if (m_Enabled == value)
					return;
				m_Enabled = value;
				World.EnabledChanged(this);
			}
		}
	}

	public class MonoBehaviour : Behaviour
	{
		public void Invoke(string methodName, float time) { World.AddInvoke(this, methodName, time, -1.0f); }
		public void InvokeRepeating(string methodName, float time, float repeatRate) { World.AddInvoke(this, methodName, time, repeatRate); }
		public void CancelInvoke() { World.CancelInvoke(this, null); }
		public void CancelInvoke(string methodName) { World.CancelInvoke(this, methodName); }
		public bool IsInvoking() { return World.IsInvoking(this); }

		// Sets every child of this object, with its own children, active or inactive.
		public void SetChildrenActive(bool state)
		{
			foreach (Transform child in transform.m_Children.ToArray())
				child.gameObject.SetActiveRecursively(state);
		}

		public static void DeactivateDeep(GameObject go) { go.SetActiveRecursively(false); }
		public static void DestroyRecursive(GameObject go) { DestroyObject(go); }
	}
}

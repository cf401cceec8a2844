// Stand-in for the engine: the base of every engine object (GameObjects, components, assets).
namespace UnityEngine
{
	public class Object
	{
		string m_Name = "";
		internal bool m_Destroyed;

		public string name { get { return m_Name; } set { m_Name = value; } }

		// Copy of an asset for Instantiate; assets holding collections override this and copy them.
		protected internal virtual Object Internal_CloneAsset()
		{
			return (Object)MemberwiseClone();
		}

		public static Object Instantiate(Object original)
		{
			return World.Instantiate(original, null, null);
		}

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			return World.Instantiate(original, position, rotation);
		}

		public static void DestroyObject(Object obj)
		{
			World.Destroy(obj, 0.0f);
		}

		public static void DestroyObject(Object obj, float t)
		{
			World.Destroy(obj, t);
		}

		public static void DontDestroyOnLoad(Object obj)
		{
			World.MakePersistent(obj);
		}

		public static bool operator ==(Object a, Object b)
		{
			bool aNull = (object)a == null || a.m_Destroyed;
			bool bNull = (object)b == null || b.m_Destroyed;
			if (aNull || bNull)
				return aNull && bNull;
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b)
		{
			return !(a == b);
		}

		public override bool Equals(object o)
		{
			// A null argument always gives false here, even for a destroyed object, unlike Unity,
			// where Equals(null) on a destroyed object is true.
			return o is Object && this == (Object)o;
		}

		public override int GetHashCode()
		{
			return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this);
		}

		public override string ToString()
		{
			// This stub returns only the name, unlike Unity, which adds the type in parentheses
			// after it.
			return m_Name;
		}
	}
}

// Stand-in for the engine's runtime: objects and scenes, lifecycle, messages, invokes,
// coroutines, cloning and the frame. The host drives it through Host.
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	internal static class World
	{
		/// <summary>
		/// Fixed at 0.02 seconds in this stub; in Unity, Time.fixedDeltaTime has that default but
		/// can be set.
		/// </summary>
		internal const float fixedDeltaTime = 0.02f;
		internal static List<GameObject> s_Objects = new List<GameObject>();
		internal static System.Action<int> s_SceneBuilder;
		internal static int s_Building;
		internal static bool s_LevelPending;
		internal static bool s_Quit;
		internal static List<string> s_Errors = new List<string>();
		static float s_FixedAccum;
		static List<Invocation> s_Invokes = new List<Invocation>();
		static List<KeyValuePair<Object, float>> s_Destroys = new List<KeyValuePair<Object, float>>();
		static Dictionary<string, MethodInfo[]> s_Methods = new Dictionary<string, MethodInfo[]>();

		class Invocation { public MonoBehaviour target; public string name; public float time, repeat; }

		internal static void Reset()
		{
			s_Objects.Clear(); s_Invokes.Clear(); s_Destroys.Clear(); s_Errors.Clear();
			s_SceneBuilder = null; s_Building = 0; s_LevelPending = false; s_Quit = false; s_FixedAccum = 0;
		}

		internal static void Register(GameObject go) { s_Objects.Add(go); }

		static bool Live(GameObject go) { return !go.m_Destroyed && !go.m_Prefab; }

		internal static List<GameObject> LiveObjects()
		{
			return s_Objects.FindAll(Live);
		}

		internal static IEnumerable<T> Live<T>() where T : Component
		{
			List<T> found = new List<T>();
			foreach (GameObject go in s_Objects)
				if (Live(go) && go.m_Active)
					foreach (Component c in go.Internal_Components)
						if (c is T && !c.m_Destroyed)
							found.Add((T)c);
			return found;
		}

		internal static void Attach(GameObject go, Component c)
		{
			c.m_GameObject = go;
			go.Internal_Components.Add(c);
		}

		// Adds a component as the editor does: Reset runs, and a live object awakes it at once.
		internal static Component AddComponent(GameObject go, System.Type type)
		{
			Component c = (Component)System.Activator.CreateInstance(type, true);
			Attach(go, c);
			// Reset runs here on every AddComponent, also during play; Unity sends Reset only in
			// the editor.
			Call(c, "Reset", null, false);
			if (go.m_Awoken && go.m_Active && Live(go))
				AwakeObjects(new List<GameObject> { go });
			return c;
		}

		// ---- lifecycle ----

		static void AwakeObjects(List<GameObject> objects)
		{
			List<Component> woke = new List<Component>();
			foreach (GameObject go in objects)
			{
				if (!Live(go) || !go.m_Active)
					continue;
				go.m_Awoken = true;
				foreach (Component c in go.Internal_Components.ToArray())
					if (!c.m_Awoken)
					{
						c.m_Awoken = true;
						woke.Add(c);
						Call(c, "Awake", null, false);
					}
			}
			foreach (Component c in woke)
				if (c is Behaviour && ((Behaviour)c).enabled && !c.m_Destroyed && c.m_GameObject.m_Active)
					Call(c, "AddToManager", null, false);
		}

		internal static void AwakePending()
		{
			if (s_Building == 0)
				AwakeObjects(s_Objects.FindAll(go => !go.m_Awoken));
		}

		internal static void SetActive(GameObject go, bool value)
		{
			if (go.m_Active == value)
				return;
			go.m_Active = value;
			if (!Live(go) || !go.m_Awoken)
			{
				if (value && Live(go) && s_Building == 0)
					AwakeObjects(new List<GameObject> { go });
				return;
			}
			foreach (Component c in go.Internal_Components.ToArray())
				if (c is Behaviour && ((Behaviour)c).enabled)
					Toggled((Behaviour)c, value);
		}

		internal static void EnabledChanged(Behaviour b)
		{
			GameObject go = b.m_GameObject;
			if (go != null && Live(go) && go.m_Awoken && go.m_Active && b.m_Awoken)
				Toggled(b, b.enabled);
		}

		static void Toggled(Behaviour b, bool on)
		{
			if (!on)
				b.m_Coroutine = null;
			Call(b, on ? "AddToManager" : "RemoveFromManager", null, false);
		}

		static List<Behaviour> Running()
		{
			List<Behaviour> list = new List<Behaviour>();
			foreach (Behaviour b in Live<Behaviour>())
				if (b.enabled && b.m_Awoken)
					list.Add(b);
			return list;
		}

		static void RunStarts()
		{
			foreach (Behaviour b in Running())
				if (!b.m_Started && b.enabled && !b.m_Destroyed)
				{
					b.m_Started = true;
					Call(b, "Start", null, false);
				}
		}

		static void SendToRunning(string name)
		{
			foreach (Behaviour b in Running())
				if (b.m_Started && b.enabled && !b.m_Destroyed && b.m_GameObject.m_Active)
					Call(b, name, null, false);
		}

		// ---- messages ----

		static MethodInfo[] Methods(System.Type type, string name)
		{
			string key = type.FullName + ":" + name;
			MethodInfo[] found;
			if (s_Methods.TryGetValue(key, out found))
				return found;
			List<MethodInfo> list = new List<MethodInfo>();
			for (System.Type t = type; t != null; t = t.BaseType)
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (m.Name == name && m.GetParameters().Length <= 1 && !m.IsAbstract)
						list.Add(m);
			return s_Methods[key] = list.ToArray();
		}

		// Calls the named method on one component, with the argument where the method takes one.
		internal static object Call(Component c, string name, object arg, bool hasArg)
		{
			foreach (MethodInfo m in Methods(c.GetType(), name))
			{
				ParameterInfo[] p = m.GetParameters();
				if (p.Length == 1 && (!hasArg || (arg != null && !p[0].ParameterType.IsInstanceOfType(arg))))
					continue;
				try
				{
					return m.Invoke(c, p.Length == 1 ? new object[] { arg } : null);
				}
				catch (TargetInvocationException e)
				{
					string text = name + " on " + c.GetType().Name + ": " + e.InnerException;
					s_Errors.Add(text);
					System.Console.Error.WriteLine(text);
					return null;
				}
			}
			return null;
		}

		internal static bool Send(GameObject go, string name, object arg, bool hasArg)
		{
			bool any = false;
			foreach (Component c in go.Internal_Components.ToArray())
				if (!c.m_Destroyed && Call(c, name, arg, hasArg) is bool result && result)
					any = true;
			return any;
		}

		internal static void Broadcast(GameObject go, string name, object arg, bool hasArg)
		{
			Send(go, name, arg, hasArg);
			foreach (Transform child in go.m_Transform.m_Children.ToArray())
				if (child.gameObject.m_Active)
					Broadcast(child.gameObject, name, arg, hasArg);
		}

		// ---- invokes and coroutines ----

		internal static void AddInvoke(MonoBehaviour b, string name, float time, float repeat)
		{
			s_Invokes.Add(new Invocation { target = b, name = name, time = Time.time + time, repeat = repeat });
		}

		internal static void CancelInvoke(MonoBehaviour b, string name)
		{
			s_Invokes.RemoveAll(i => i.target == (object)b && (name == null || i.name == name));
		}

		internal static bool IsInvoking(MonoBehaviour b)
		{
			return s_Invokes.Exists(i => i.target == (object)b);
		}

		static void RunInvokes()
		{
			foreach (Invocation i in s_Invokes.ToArray())
			{
				if (i.time > Time.time || !s_Invokes.Contains(i))
					continue;
				if (i.repeat > 0)
					i.time += i.repeat;
				else
					s_Invokes.Remove(i);
				Call(i.target, i.name, null, false);
			}
		}

		static void RunCoroutines()
		{
			foreach (Behaviour b in Running())
			{
				if (!b.m_Started || Methods(b.GetType(), "CoroutineUpdate").Length == 0)
					continue;
				if (b.m_Coroutine == null)
				{
					b.m_Coroutine = Call(b, "CoroutineUpdate", null, false) as IEnumerator;
					b.m_CoroutineWait = 0;
				}
				IEnumerator routine = b.m_Coroutine;
				if (routine == null || Time.time < b.m_CoroutineWait)
					continue;
				bool more;
				try { more = routine.MoveNext(); }
				catch (System.Exception e) { s_Errors.Add("CoroutineUpdate on " + b.GetType().Name + ": " + e); more = false; }
				if (b.m_Coroutine != routine)
					continue;
				if (!more)
				{
					b.m_Coroutine = null;
					b.enabled = false;
				}
				else
				{
					WaitForSeconds wait = routine.Current as WaitForSeconds;
					b.m_CoroutineWait = wait != null ? Time.time + wait.m_Seconds : 0;
				}
			}
		}

		// ---- destruction and scenes ----

		internal static void Destroy(Object obj, float t)
		{
			if ((object)obj != null)
				s_Destroys.Add(new KeyValuePair<Object, float>(obj, Time.time + t));
		}

		/// <summary>
		/// No OnDestroy message goes out here, whereas Unity sends OnDestroy to a destroyed script
		/// whose object had been active.
		/// </summary>
		static void DestroyNow(Object obj)
		{
			if (obj.m_Destroyed)
				return;
			GameObject go = obj as GameObject;
			Component comp = obj as Component;
			if (go != null)
			{
				foreach (Transform child in go.m_Transform.m_Children.ToArray())
					DestroyNow(child.gameObject);
				foreach (Component c in go.Internal_Components.ToArray())
					DestroyNow(c);
				if (go.m_Transform.m_Parent != null)
					go.m_Transform.m_Parent.m_Children.Remove(go.m_Transform);
				s_Objects.Remove(go);
			}
			else if (comp != null && !(comp is Transform))
			{
				Behaviour b = comp as Behaviour;
				if (b != null && b.enabled && comp.m_GameObject.m_Active && comp.m_GameObject.m_Awoken && Live(comp.m_GameObject))
					Call(b, "RemoveFromManager", null, false);
				s_Invokes.RemoveAll(i => i.target == (object)comp);
				comp.m_GameObject.Internal_Components.Remove(comp);
			}
			// A Transform passed alone is flagged destroyed yet stays on its object; Unity refuses
			// to destroy a Transform by itself and logs an error.
			obj.m_Destroyed = true;
		}

		static void RunDestroys()
		{
			foreach (KeyValuePair<Object, float> d in s_Destroys.ToArray())
				if (d.Value <= Time.time)
				{
					s_Destroys.Remove(d);
					DestroyNow(d.Key);
				}
		}

		internal static void MakePersistent(Object obj)
		{
			if (obj is Component)
				obj = ((Component)obj).gameObject;
			if (obj is GameObject)
				((GameObject)obj).m_Persistent = true;
		}

		static bool Persistent(Transform t)
		{
			return t != null && (t.gameObject.m_Persistent || Persistent(t.m_Parent));
		}

		internal static void Build(System.Action build)
		{
			s_Building++;
			try { build(); }
			finally { s_Building--; }
			AwakePending();
		}

		static void LoadLevel()
		{
			s_LevelPending = false;
			int level = Application.s_LoadedLevel;
			// The scene's prefabs go with it; the loader's persist.
			foreach (GameObject go in s_Objects.ToArray())
				if (!go.m_Destroyed && go.m_Transform.m_Parent == null && !Persistent(go.m_Transform))
					DestroyNow(go);
			if (s_SceneBuilder != null)
				Build(() => s_SceneBuilder(level));
			foreach (GameObject go in LiveObjects())
				if (go.m_Active && !go.m_Destroyed)
					Send(go, "LevelWasLoaded", level, true);
		}

		// ---- cloning ----

		internal static Object Instantiate(Object original, Vector3? position, Quaternion? rotation)
		{
			GameObject source = original is Component ? ((Component)original).gameObject : original as GameObject;
			if (source == null)
			{
				Object copy = original.Internal_CloneAsset();
				copy.m_Destroyed = false;
				return copy;
			}
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			List<GameObject> made = new List<GameObject>();
			GameObject clone = CloneObject(source, null, map, made);
			foreach (KeyValuePair<Object, Object> pair in map)
				if (pair.Key is Component && !(pair.Key is TransformComponent))
					CopyFields((Component)pair.Key, (Component)pair.Value, map);
			foreach (KeyValuePair<Object, Object> pair in map)
				if (pair.Value is Component)
					((Component)pair.Value).Internal_OnCloned();
			if (position.HasValue)
			{
				clone.m_Transform.position = position.Value;
				clone.m_Transform.rotation = rotation.Value;
			}
			if (s_Building == 0)
				AwakeObjects(made);
			return map[original];
		}

		static GameObject CloneObject(GameObject source, Transform parent, Dictionary<Object, Object> map, List<GameObject> made)
		{
			GameObject go = new GameObject(source.name);
			made.Add(go);
			map[source] = go;
			map[source.m_Transform] = go.m_Transform;
			go.tag = source.tag;
			go.layerMask = source.layerMask;
			go.m_Active = source.m_Active;
			go.m_Transform.m_LocalPosition = source.m_Transform.m_LocalPosition;
			go.m_Transform.m_LocalRotation = source.m_Transform.m_LocalRotation;
			if (parent != null)
			{
				go.m_Transform.m_Parent = parent;
				parent.m_Children.Add(go.m_Transform);
			}
			foreach (Component c in source.Internal_Components)
				if (!(c is Transform) && !c.m_Destroyed)
				{
					Component copy = (Component)System.Activator.CreateInstance(c.GetType(), true);
					Attach(go, copy);
					map[c] = copy;
				}
			foreach (Transform child in source.m_Transform.m_Children)
				CloneObject(child.gameObject, go.m_Transform, map, made);
			return go;
		}

		// Engine components get their whole state, game scripts their public fields and enabled.
		static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
		{
			Assembly engine = typeof(World).Assembly;
			if (from is Behaviour)
				((Behaviour)to).enabled = ((Behaviour)from).enabled;
			// Private fields marked SerializeField are not copied for game scripts, though Unity's
			// Instantiate does copy them.
			for (System.Type t = from.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(GOComponent); t = t.BaseType)
			{
				BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly;
				if (t.Assembly == engine)
					flags |= BindingFlags.NonPublic;
				foreach (FieldInfo f in t.GetFields(flags))
					f.SetValue(to, MapValue(f.GetValue(from), map));
			}
		}

		static object MapValue(object value, Dictionary<Object, Object> map)
		{
			Object o = value as Object;
			if ((object)o != null && map.ContainsKey(o))
				return map[o];
			// Only arrays are walked for references; a List field keeps pointing at the originals,
			// while Unity also remaps references held in serialized lists.
			System.Array array = value as System.Array;
			if (array != null)
			{
				System.Array copy = (System.Array)array.Clone();
				for (int i = 0; i < copy.Length; i++)
					copy.SetValue(MapValue(array.GetValue(i), map), i);
				return copy;
			}
			return value;
		}

		// ---- the frame ----

		internal static void Frame(float seconds)
		{
			if (s_LevelPending)
				LoadLevel();
			AwakePending();
			RunStarts();
			float dt = seconds * Time.timeScale;
			Time.s_Time += dt;
			s_FixedAccum += dt;
			// The loop has no cap, so a long frame runs every owed step; Unity limits the catch-up
			// through Time.maximumDeltaTime.
			while (s_FixedAccum >= fixedDeltaTime)
			{
				s_FixedAccum -= fixedDeltaTime;
				Time.s_DeltaTime = fixedDeltaTime;
				Time.s_FixedFrameCount++;
				SendToRunning("FixedUpdate");
				Dynamics.Internal_Step(fixedDeltaTime);
			}
			Time.s_DeltaTime = dt;
			Time.s_SmoothDeltaTime = Time.s_FrameCount == 0 ? dt : Mathf.Lerp(Time.s_SmoothDeltaTime, dt, 0.2f);
			Time.s_FrameCount++;
			RunStarts();
			SendToRunning("Update");
			RunInvokes();
			RunCoroutines();
			SendToRunning("LateUpdate");
			Render();
			// Pending destroys run after rendering here; Unity carries them out after the Update
			// loop but before rendering.
			RunDestroys();
			Input.EndFrame();
		}

		static void Render()
		{
			GL.Internal_Draws.Clear();
			List<Camera> cameras = new List<Camera>();
			foreach (Camera c in Live<Camera>())
				if (c.enabled)
					cameras.Add(c);
			cameras.Sort((a, b) => a.depth.CompareTo(b.depth));
			foreach (Camera cam in cameras)
			{
				if (cam.m_Destroyed)
					continue;
				Camera.Internal_Current = cam;
				SendEnabled(cam.gameObject, "PreRender");
				foreach (Renderer r in Live<Renderer>())
					SendEnabled(r.gameObject, "Render");
				SendEnabled(cam.gameObject, "PostRender");
				Camera.Internal_Current = null;
			}
		}

		// The render callbacks go, as Update does, to enabled behaviours only.
		static void SendEnabled(GameObject go, string name)
		{
			foreach (Component c in go.Internal_Components.ToArray())
				if (!c.m_Destroyed && !(c is Behaviour && !((Behaviour)c).enabled))
					Call(c, name, null, false);
		}
	}
}

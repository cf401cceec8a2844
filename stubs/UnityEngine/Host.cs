// Stand-in for the engine's host: the small API through which the start program and the tests
// start a world, give it content, run frames and feed it input.
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Host
	{
		// Starts a fresh world whose PlayerPrefs and stats live in dataFolder.
		public static void Start(string dataFolder)
		{
			System.IO.Directory.CreateDirectory(dataFolder);
			World.Reset();
			Time.s_Time = Time.s_DeltaTime = Time.s_SmoothDeltaTime = 0;
			Time.s_TimeScale = 1;
			Time.s_FrameCount = Time.s_FixedFrameCount = 0;
			Input.Clear();
			Application.s_LoadedLevel = -1;
			Application.isPanther = false;
			Application.s_RegisterRequests = 0;
			PlayerPrefs.Load(dataFolder);
			PlayerDictionary.Load(dataFolder);
		}

		// Builds scene n when the game asks for it.
		public static System.Action<int> sceneBuilder { set { World.s_SceneBuilder = value; } }

		// Builds the loader scene (level -1): its objects and prefabs persist, then the objects awake.
		public static void BuildLoader(System.Action build)
		{
			int first = World.s_Objects.Count;
			World.Build(() =>
			{
				build();
				foreach (GameObject go in World.s_Objects.GetRange(first, World.s_Objects.Count - first))
					if (go.transform.parent == null)
						go.m_Persistent = true;
			});
		}

		// Adds a component as a designer would in the editor (its Reset runs).
		public static T Add<T>(GameObject go) where T : Component
		{
			return (T)World.AddComponent(go, typeof(T));
		}

		// Makes an object and its children a prefab: an asset that never awakes nor updates.
		public static GameObject MakePrefab(GameObject go)
		{
			go.m_Prefab = true;
			foreach (Transform child in go.transform.m_Children)
				MakePrefab(child.gameObject);
			return go;
		}

		public static void Frame(float seconds) { World.Frame(seconds); }

		public static void Press(string key) { Input.Press(key); }
		public static void Release(string key) { Input.Release(key); }
		public static void Type(string chars) { Input.Type(chars); }
		public static void MoveMouse(Vector3 position) { Input.s_MousePosition = position; }
		public static void MouseButton(bool down) { Input.s_MouseButton = down; }

		public static bool quitRequested { get { return World.s_Quit; } }
		// Exceptions that scripts threw into the engine, as the engine logs them.
		public static IList<string> errors { get { return World.s_Errors; } }
	}
}

// The host's content: blank placeholder scenes and prefabs holding only what the scripts look up
// or read. The builders are public so the tests build the same content.
using UnityEngine;

public static partial class Content
{
	// Starts a fresh engine on dataFolder and builds the loader scene, as the player does.
	public static void Start(string dataFolder)
	{
		Host.Start(dataFolder);
		Host.sceneBuilder = BuildScene;
		Host.BuildLoader(BuildLoader);
	}

	// Scene n, as Application.loadedLevel asks for it.
	public static void BuildScene(int level)
	{
		if (level == SequenceController.kMapscreenLevel)
			BuildMapScreen();
		else if (level == SequenceController.kAdventureChapterScreenLevel)
			BuildChapterSelection();
		else if (level == SequenceController.kChapterWelcomeScreen)
			BuildChapterWelcome();
		else if (level >= SequenceController.kFirstPlayLevel)
			BuildPlayLevel(level - SequenceController.kFirstPlayLevel);
	}

	public static GameObject Make(string name, GameObject parent = null, string tag = null)
	{
		GameObject go = new GameObject(name);
		if (parent != null)
			go.transform.parent = parent.transform;
		if (tag != null)
			go.tag = tag;
		return go;
	}

	public static T Add<T>(GameObject go) where T : Component
	{
		return Host.Add<T>(go);
	}

	// Empty named assets.
	public static Material Mat(string name) { return new Material { name = name }; }
	public static Texture Tex(string name) { return new Texture { name = name }; }
	public static AudioClip Sound(string name, float length = 1) { return new AudioClip(name, length); }
	public static Animation Clip(string name, float length = 1, WrapMode wrap = WrapMode.Default) { return new Animation(name, length, wrap); }

	// A child with a TextMesh whose renderer has the given material.
	public static TextMesh Text(string name, GameObject parent, string text = "", Material material = null)
	{
		GameObject go = Make(name, parent);
		TextMesh mesh = Add<TextMesh>(go);
		mesh.text = text;
		Add<Renderer>(go).material = material;
		return mesh;
	}
}

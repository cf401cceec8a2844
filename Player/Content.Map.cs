// Scenes 0 and 1: the practice map screen and the adventure chapter selection.
using UnityEngine;

public static partial class Content
{
	// Scene indices MapInfo never lists (it lists 0 to 65 in the full game).
	static readonly int[] kNoLevel = { 1, 11, 12, 13, 49 };

	// Scene 0: one map for every world; a dot per level, all in front of the map camera
	// (it looks down +z from the origin) so the mouse ray can hit them.
	public static void BuildMapScreen()
	{
		GameObject root = Make("MapScreen");
		MapScreen map = Add<MapScreen>(root);
		Add<LineRenderer>(root);
		Add<MapScreenStarNotifier>(root);
		GameObject cam = Make("Camera", root);
		Add<Camera>(cam);
		map.m_LevelShot = Add<GUILayer>(cam);
		map.m_LevelShot.GetTexture("main");
		map.m_LevelName = Text("LevelName", root);
		map.m_LevelScore = Text("LevelScore", root);
		map.m_Picture = Add<Renderer>(Make("Picture", root));
		map.m_Picture.material = Mat("MapPicture");
		map.m_NewMexico = Tex("NewMexico");
		map.m_Underwater = Tex("Underwater");
		map.m_Montezuma = Tex("Montezuma");
		map.m_Screampark = Tex("Screampark");
		map.m_TheMonster = Tex("TheMonster");
		map.m_Ancient = Tex("Ancient");
		map.m_CompletedMaterial = Mat("DotCompleted");
		map.m_SelectableMaterial = Mat("DotSelectable");
		map.m_SelectedMaterial = Mat("DotSelected");
		map.m_LineColor = Color.yellow;
		for (int i = 0; i <= 65; i++)
		{
			if (System.Array.IndexOf(kNoLevel, i) >= 0)
				continue;
			GameObject dot = Make("LevelDot" + i, root);
			dot.transform.position = new Vector3(-5.4f + i % 10 * 1.2f, 3.6f - i / 10 * 1.2f, 10);
			Add<Renderer>(dot).material = map.m_SelectableMaterial;
			Add<Collider>(dot).boxHalfExtents = new Vector3(0.4f, 0.4f, 0.1f);
			Add<AnimationComponent>(dot).AddClip(Clip("MapScreenStar", 0.5f));
			typeof(MapScreen).GetField("m_LevelDot" + i).SetValue(map, dot);
			typeof(MapScreen).GetField("m_LevelShot" + i).SetValue(map, Tex("LevelShot" + i));
		}
	}

	// Scene 1: eleven chapters read in rows of two (left even, right odd). Down steps two
	// chapters on and runs through all of them (10 goes on to 1, 9 to 0), up goes back,
	// sideways joins the two of a row; so every chain of links comes back round to chapter 0, and
	// chapter 3, taking chapter 2's links outside the full game, never links to itself.
	public static void BuildChapterSelection()
	{
		GameObject root = Make("ChapterSelector");
		ChapterSelector selector = Add<ChapterSelector>(root);
		Add<Camera>(Make("Camera", root));
		ChapterItem[] items = new ChapterItem[11];
		for (int i = 0; i < 11; i++)
		{
			GameObject go = Make("Chapter" + i, root);
			items[i] = Add<ChapterItem>(go);
			items[i].m_Color = Color.white;
			TextMesh title = Text("Title", go, "", Mat("Chapter" + i));
			title.renderer.material.SetColor("_Color", Color.white);
			Add<MouseClickable>(title.gameObject);
			GradientMaterialColor gradient = Add<GradientMaterialColor>(title.gameObject);
			gradient.m_Color0 = gradient.m_Color4 = Color.white;
			gradient.m_Color1 = gradient.m_Color3 = Color.yellow;
			gradient.m_Color2 = new Color(1, 0.5f, 0, 1);
			gradient.m_AnimationLength = 1;
			gradient.enabled = false;
			Add<Collider>(title.gameObject).boxHalfExtents = new Vector3(2.5f, 0.5f, 0.1f);
			title.gameObject.layerMask = 8;
			// Placed once its title is under it (a child keeps its world place when parented).
			go.transform.position = new Vector3(i % 2 == 0 ? -3 : 3, 3 - i / 2 * 1.2f, 10);
			typeof(ChapterSelector).GetField("m_Ch" + i).SetValue(selector, go);
		}
		for (int i = 0; i < 11; i++)
		{
			items[i].down = items[(i + 2) % 11].gameObject;
			items[i].up = items[(i + 9) % 11].gameObject;
			if (i < 10)
				items[i].sideways = items[i ^ 1].gameObject;
		}
	}
}

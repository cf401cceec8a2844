// Stand-in for the engine's native side of GUILayer: named texture boxes, made on first use of a name.
using System.Collections.Generic;

namespace UnityEngine
{
	public partial class GUILayer
	{
		internal Dictionary<string, TextureBox> Internal_Boxes = new Dictionary<string, TextureBox>();

		internal TextureBox Internal_Box(string name)
		{
			TextureBox box;
			if (!Internal_Boxes.TryGetValue(name, out box))
			{
				box = new TextureBox();
				box.name = name;
				Internal_Boxes[name] = box;
			}
			return box;
		}

		// A cloned layer gets boxes of its own.
		protected internal override void Internal_OnCloned()
		{
			Dictionary<string, TextureBox> boxes = new Dictionary<string, TextureBox>();
			foreach (KeyValuePair<string, TextureBox> kv in Internal_Boxes)
				boxes[kv.Key] = (TextureBox)kv.Value.Internal_CloneAsset();
			Internal_Boxes = boxes;
		}

		private static partial TextureBox Internal_GetTexture(GUILayer selfReference, string name) { return selfReference.Internal_Box(name); }
		private static partial void Internal_SetPosition(GUILayer selfReference, string name, Rect r) { selfReference.Internal_Box(name).Internal_Position = r; }
		private static partial Rect Internal_GetPosition(GUILayer selfReference, string name) { return selfReference.Internal_Box(name).Internal_Position; }
	}
}

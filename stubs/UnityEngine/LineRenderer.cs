// Stand-in for the engine's native side of LineRenderer: lines kept by handle, no pixels.
using System.Collections.Generic;

namespace UnityEngine
{
	public partial class LineRenderer
	{
		internal class Line
		{
			public Color startColor, endColor;
			public List<Vector3> positions = new List<Vector3>();

			public Line Copy()
			{
				Line l = (Line)MemberwiseClone();
				l.positions = new List<Vector3>(positions);
				return l;
			}
		}

		internal Dictionary<int, Line> Internal_Lines = new Dictionary<int, Line>();
		internal int m_NextHandle;

		// A cloned renderer gets copies of the lines.
		protected internal override void Internal_OnCloned()
		{
			Dictionary<int, Line> lines = new Dictionary<int, Line>();
			foreach (KeyValuePair<int, Line> kv in Internal_Lines)
				lines[kv.Key] = kv.Value.Copy();
			Internal_Lines = lines;
		}

		private static partial int Internal_AddLine(LineRenderer selfReference, Color c1, Color c2)
		{
			Line l = new Line();
			l.startColor = c1;
			l.endColor = c2;
			int handle = selfReference.m_NextHandle++;
			selfReference.Internal_Lines[handle] = l;
			return handle;
		}
		private static partial void Internal_RemoveLine(LineRenderer selfReference, int handle) { selfReference.Internal_Lines.Remove(handle); }
		private static partial void Internal_AddPosition(LineRenderer selfReference, int handle, Vector3 position)
		{
			Line l;
			if (selfReference.Internal_Lines.TryGetValue(handle, out l))
				l.positions.Add(position);
		}
		/// <summary>
		/// Widths are dropped in this stub; the engine draws the line with them.
		/// </summary>
		private static partial void Internal_SetWidth(LineRenderer selfReference, int handle, float start, float end) { }
	}
}

// A structure we use to store the level on the main page
public class Level {
	/// <summary>
	/// Describes how a level appears on the main page.
	/// </summary>
	public enum State {
		// Not visible at all
		invisible,
		// Visible with a green border
		selectable,
		// Not selectable yet
		inaccessible,
	}
	/// <summary>
	/// WorldDependantGlow has one glow setting set for each of these values.
	/// </summary>
	public enum World {
		newmexico,
		ancient,
		montezuma,
		underwater,
		screampark,
		themonster,
	}
	public string title;
	public int chapter;
	public World world;
	public State state;
	public int number;
	public int index;
	public int linePtr;
}

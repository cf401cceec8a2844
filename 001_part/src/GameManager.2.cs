/*
 * Shared game types: play modes, a level's high-score record, map screen modes and ball states.
 */
using UnityEngine;

public enum PlayMode {
	none,
		adventure,
		practice,
		travel,
		hardcore
}

public struct LevelHighScoreInfo {
	public int stars;
	public int bonusPoints;
	public float timeLeft;
	public float completionTime;
}

public struct MapScreenState {
	public enum Mode {
		practice,
		adventure
	};

	byte dummy;
}

public enum BallState { Hard, Sticky, LyingStill, InAir };

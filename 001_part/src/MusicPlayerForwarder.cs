/*
 * Relays the FallOut, GetReady and GameOver messages received by this object to the MusicPlayer
 * singleton, and does nothing when that singleton is null.
 */
using UnityEngine;

public class MusicPlayerForwarder : MonoBehaviour {
	
	void FallOut() {
		if (MusicPlayer.singleton != null) {
			MusicPlayer.singleton.FallOut();
		}
	}

	void GetReady() {
		if (MusicPlayer.singleton != null) {
			MusicPlayer.singleton.GetReady();
		}
	}
	
	void GameOver() {
		if (MusicPlayer.singleton != null) {
			MusicPlayer.singleton.GameOver();
		}
	}
}

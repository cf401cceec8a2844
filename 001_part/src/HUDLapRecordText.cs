/*
 * Shows the stored lap record with an intro animation at level start, but only when a record
 * exists. On GetReady it plays the out animation only if the text was shown; isShowing pairs each
 * out with an earlier in.
 */
using UnityEngine;

public class HUDLapRecordText : MonoBehaviour {
    private bool isShowing = false;

    void LevelStart() {
        if (PlayerState.singleton.DoesLapRecordExist()) {
            textMesh.text = LevelHighScore.LapRecordsString(PlayerState.singleton.GetLapRecordName(),
                                                            PlayerState.singleton.GetLapRecord());
            animation.Play("lap_record_text_in");
            isShowing = true;
        }
    }

    void GetReady() {
        if (isShowing) {
            animation.Play("lap_record_text_out");
            isShowing = false;
        }
    }
}

/*
 * Drives the main HUD text mesh and its animations for game states; each message handler sets a
 * text and plays an in, out or one-shot clip.
 */
using UnityEngine;

public class HUDStateText : MonoBehaviour {
    private void PlayTextAnimation(string text) {
        animation.Play("maintext_oneshot");
        textMesh.text = text;
    }

    private void RemoveText() {
        animation.Play("maintext_out");
    }

    private void InsertText(string text) {
        textMesh.text = text;
        animation.Play("maintext_in");
    }

    private void GetReady() {
        InsertText("GET READY!");
        Invoke("Go", 1.7f);
    }

    void ExtraLife() {
        PlayTextAnimation("Extra Life!");
    }

    void Go() {
        // Swaps the text 1.7 s after GetReady without starting a new clip, so the "GO !" text
        // rides on the in animation already playing.
        textMesh.text = "GO !";
    }

    void TimeOut() {
        InsertText("TIME OUT");
    }

    void FallOut() {
        InsertText("FALL OUT");
    }

    void LevelStart(string text) {
        textMesh.text = text;
        animation.Play("levelstart_in");
    }

    void StartPlay() {
        RemoveText();
    }

    void FadeOut() {
        RemoveText();
    }
}

/*
 * Plays the click sound and loads the help screen right away on a click.
 */
using UnityEngine;

public class helpButton : MonoBehaviour {
    public AudioSource CLICK;

    void OnMouseDown() {
        CLICK.Play();
        Application.LoadLevel("HelpScreen");
    }
}

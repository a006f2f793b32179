using UnityEngine;

public class backButton : MonoBehaviour {
    public AudioSource CLICK;


    /// <summary>
    /// Loads the title scene.
    /// </summary>
    void OnMouseDown() {
        CLICK.Play();
        Application.LoadLevel("title");
    }

}

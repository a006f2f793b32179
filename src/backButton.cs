using UnityEngine;
using System.Collections;

public class backButton : MonoBehaviour {
    public AudioSource CLICK;


    /// <summary>
    /// Loads the title scene, one second later so the click sound plays before the scene changes.
    /// </summary>
    IEnumerator OnMouseDown() {
        CLICK.Play();
        yield return new WaitForSeconds(1);
        Application.LoadLevel("title");
    }

}

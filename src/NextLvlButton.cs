/*
 * On a click it plays the sound, then one second later loads the cannonCastle scene.
 */
using UnityEngine;
using System.Collections;

public class NextLvlButton : MonoBehaviour {

    public AudioSource CLICK;

    public IEnumerator OnMouseDown() {
        CLICK.Play();
        yield return new WaitForSeconds(1);
        Application.LoadLevel("cannonCastle");
    }
}

using UnityEngine;
using System.Collections;

public class cannonball : MonoBehaviour {

    /// <summary>
    /// Static, so every cannonball and every enemy shares one combo count.
    /// </summary>
    public static int combo; //combo counter for destroying multiple enemies at once
    /// <summary>
    /// The value the combo goes back to once a ball has landed or left the screen.
    /// </summary>
    public int comboReset = 0; //combo value to reset to
    public GameObject CB;

    // Use this for initialization
    void Start () {

    }
	
	// Update is called once per frame
	void Update () {
        // Balls past 5.88 on either side are off screen and are removed, and their kills with them.
        if (transform.position.x >= 5.88f)
        {
            combo = comboReset;
            Destroy(CB);
        }

        if (transform.position.x <= -5.88f)
        {
            combo = comboReset;
            Destroy(CB);
        }
    }

    IEnumerator OnCollisionEnter2D(Collision2D coll) {
        if (coll.gameObject.tag == "ground") {
            // Score is awarded only for two or more kills, worth 10 per kill, so 3 kills give 30.
            if (combo >= 2) {
                gameScript.Score += combo * 10;
                Debug.Log(combo * 10);
            }

            // The short wait lets kills landing at the same moment join the combo before it is
            // reset.
            yield return new WaitForSeconds(0.08f);
            combo = comboReset;
            Destroy(gameObject);
        }

    }
}

using UnityEngine;
using System.Collections;

public class cannonball : MonoBehaviour {

    /// <summary>
    /// Static, so every cannonball and every enemy shares one combo count.
    /// </summary>
    public static int combo; //combo counter for destroying multiple enemies at once
    /// <summary>
    /// Read when the instance is created, so this copies whatever the combo is at that moment.
    /// </summary>
    public int comboReset = combo; //store combo value for reset
    public GameObject CB;

    // Use this for initialization
    void Start () {

    }
	
	// Update is called once per frame
	void Update () {
        // Balls past 5.88 on either side are off screen and are removed.
        if (transform.position.x >= 5.88f)
        {
            Destroy(CB);
        }

        if (transform.position.x <= -5.88f)
        {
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

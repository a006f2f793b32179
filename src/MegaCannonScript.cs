/*
 * Spawns the mega cannonball prefab, waits two seconds, then destroys its own object.
 */
using UnityEngine;
using System.Collections;

public class MegaCannonScript : MonoBehaviour {

    public GameObject MegaCB;
    public GameObject newMegaCB;

    IEnumerator Start() {

        Instantiate(newMegaCB);
        yield return new WaitForSeconds(2);
        Destroy(gameObject);
    }
}

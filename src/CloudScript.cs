/*
 * Spawns a cloud at x = 13 with a random height, size and speed, then slides it left by that fixed
 * step every frame.
 */
using UnityEngine;

public class CloudScript : MonoBehaviour {

    public float speed;

    // Use this for initialization
    void Start () {

        transform.position = new Vector3(13, Random.Range(0.9f, 2.5f), transform.position.z);
        // The integer Random.Range excludes its upper bound, so each axis is scaled by 1 or 2.
        transform.localScale = new Vector3(Random.Range(1,3), Random.Range(1,3), transform.localScale.z);
        speed = Random.Range(0.010f, 0.025f);
    }
	
	// Update is called once per frame
	void Update () {
        transform.position = new Vector3(transform.position.x - speed, transform.position.y, transform.position.z);
    }
}

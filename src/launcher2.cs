/*
 * Aims the launcher at the mouse every frame. When the mouse is released with enough stored power,
 * it fires one to three cannonballs along that aim. ShotPower is written by the power bar's
 * PrintFloat, and doubleShot and tripleShot are set in the shop and cleared by loseScript.
 */
using UnityEngine;

public class launcher2 : MonoBehaviour {

    public GameObject CB, newCB;
    public static bool doubleShot;
    public static bool tripleShot;
    public static float ShotPower;
    // Use this for initialization
    void Start () {
        // Moves the cannonball prefab to the launcher's spot, one axis at a time.
        Vector3 positionX = newCB.transform.position;
	    positionX.x = -3.251647f;
        newCB.transform.position = positionX;

        Vector3 positionY = newCB.transform.position;
        positionY.y = -0.06339259f;
        newCB.transform.position = positionY;
    }
	
	// Update is called once per frame
	void Update () {
        var v = Camera.main.WorldToScreenPoint(transform.position);
        // The angle from the launcher's screen position to the cursor, in degrees, turns the
        // launcher about z.
        var rot_z = Mathf.Atan2(Input.mousePosition.y - v.y, Input.mousePosition.x - v.x) * Mathf.Rad2Deg;
        transform.rotation = Quaternion.AngleAxis(rot_z, Vector3.forward);

        if (Input.GetMouseButtonUp(0) && ShotPower >= 5.1f) {
                var mousePos = Input.mousePosition;
                mousePos.z = transform.position.z - Camera.main.transform.position.z; //ensure z distance to the camera
                mousePos = Camera.main.ScreenToWorldPoint(mousePos);

                // Rotating up onto the cursor direction makes each ball's up axis its firing
                // direction.
                var rot = Quaternion.FromToRotation(Vector3.up, mousePos - transform.position);

                GameObject cb = (GameObject)Instantiate(newCB, transform.position, rot);
                cb.GetComponent<Rigidbody2D>().AddForce(cb.transform.up * ShotPower * 10);

                if (doubleShot == true) {
                    GameObject cb2 = (GameObject)Instantiate(newCB, transform.position, rot);
                    // Extra balls use the first ball's direction with 95% and 90% of its force; a
                    // ShotPower of 20 gives forces of 200, 190 and 180.
                    cb2.GetComponent<Rigidbody2D>().AddForce(cb.transform.up * ShotPower * 10 * 0.95f);
                }

                if (tripleShot == true) {
                    GameObject cb3 = (GameObject)Instantiate(newCB, transform.position, rot);
                    cb3.GetComponent<Rigidbody2D>().AddForce(cb.transform.up * ShotPower * 10 * 0.9f);
                }

                // A shot at exactly 70 power sets soundPlayer's max shot flag in place of the
                // launcher's own sound.
                if (ShotPower != 70) {
                    GetComponent<AudioSource>().Play();
                }
                else {
                    soundPlayer.maxShotPlay = true;
                }
                Debug.Log("fire" + ShotPower * 10);
        }
    }
}

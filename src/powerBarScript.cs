/*
 * Drives the power gauge animation: pressing the mouse sets the Animator's Gauge flag and
 * releasing it clears the flag. PrintFloat copies a power value into launcher2.ShotPower, which
 * the launcher reads when it fires.
 */
using UnityEngine;

public class powerBarScript : MonoBehaviour {


    public float shotPower;
    public Animator anim;
    public float power;
    public bool Gauge = false;
    public int rapidfire = 3;
    public bool rapid;

    public void PrintFloat(float power)
    {
        // The parameter hides the power field, which stays unchanged.
        launcher2.ShotPower = power;


    }

    // Use this for initialization
    void Start()
    {
        anim = GetComponent<Animator>();
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetMouseButtonUp(0))
        {
            Debug.Log("reset power");
            anim.SetBool("Gauge", false);
        }

        if (Input.GetMouseButtonDown(0))
        {
            Debug.Log("charging power");
            anim.SetBool("Gauge", true);
        }
    }
}

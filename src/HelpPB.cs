/*
 * Gets its Animator on start; PrintFloat writes its argument into launcher2.ShotPower and leaves
 * the power field unchanged.
 */
using UnityEngine;

public class HelpPB : MonoBehaviour {


    public float shotPower;
    public Animator anim;
    public float power;
    public bool Gauge = false;


    public void PrintFloat(float power)
    {
        launcher2.ShotPower = power;


    }

    // Use this for initialization
    void Start()
    {
        anim = GetComponent<Animator>();
    }
}

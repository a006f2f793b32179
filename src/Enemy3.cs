using UnityEngine;

public class Enemy3 : MonoBehaviour {
    public Animator anim;
    public double speed;
    private int point = 12;
    private int attack = 1; //amount of damage
    public double jumpHeight;
    public double jumpTime;
    public int reset;

    // Use this for initialization
    void Start () {

        speed = Random.Range(0.8f, 1.8f); // making speed of enemies rng
        anim = GetComponent<Animator>();
        anim.Play("walk3");

    }

    /// <summary>
    /// Awake runs before Start, so reset keeps the inspector jumpTime, cut to a whole number.
    /// </summary>
    void Awake() {
        reset = (int)jumpTime;
    }

	// Update is called once per frame
	void Update () {

        GetComponent<Rigidbody2D>().velocity = new Vector2((float)-speed, GetComponent<Rigidbody2D>().velocity.y);

        // jumpTime counts seconds; when it reaches zero the enemy jumps and the timer restarts.
        jumpTime -= Time.deltaTime;

        if (jumpTime <= 0) {
            // The force scales as jumpHeight times 100, so a jumpHeight of 3 pushes upward with
            // 300.
            GetComponent<Rigidbody2D>().AddForce(transform.up * (float)jumpHeight * 100);//jump
            jumpTime = reset;
        }
	}

    void OnCollisionEnter2D(Collision2D coll) {
        if (coll.gameObject.tag == "cannonball") {
            gameScript.Score += point;
            // A direct kill takes 10 ticks off the next Enemy3 spawn.
            gameScript.spawnTimeE3 -= 10;
            cannonball.combo ++;
            soundPlayer.enemy3Play = true;
            Debug.Log("cannon hit enemy3");
            Destroy(gameObject);
        }

        if (coll.gameObject.tag == "castle")
        {
            gameScript.Health -= attack; //minus attack amount from health  
            soundPlayer.hitCastle = true;
            Debug.Log("Enemy3 hit castle");
            Destroy(gameObject);
        }

        if (coll.gameObject.tag == "MegaCannonball") {
            gameScript.Score += point;
            soundPlayer.enemy3Play = true;
            Debug.Log("cannon hit enemy3");
            Destroy(gameObject);
        }
    }
}

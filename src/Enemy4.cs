/*
 * Flies an enemy left from a random height at a random speed, and makes it drop once it passes x =
 * -3.5. Its collisions score it, damage the castle or remove it in the same way as the other enemy
 * types. A cannonball kill is worth 15 points and cuts 15 off its own spawn countdown.
 */
using UnityEngine;

public class Enemy4 : MonoBehaviour {
    public Animator anim;
    public double speed;
    private int point = 15;
    private int attack = 1; //amount of damage

    // Use this for initialization
    void Start () {

        speed = Random.Range(0.7f, 1.15f); // making speed of enemies rng
        anim = GetComponent<Animator>();
        anim.Play("enemy4");

        // The height picked here replaces the spawn height of the prefab.
        float Newy = Random.Range(1.25f, 2.5f);
        transform.position = new Vector3(transform.position.x, Newy, transform.position.z);
    }

	// Update is called once per frame
	void Update () {

        GetComponent<Rigidbody2D>().velocity = new Vector2((float)-speed, GetComponent<Rigidbody2D>().velocity.y);
        // The speed was clamped to a narrower range than the walking enemies use, 0.7 to 1.15.
        if(transform.position.x <= -3.5f)
        {
            // Each frame past x = -3.5 takes speed/4 off the y velocity, so the fall speeds up;
            // with a speed of 1.0 it loses 0.25 per frame.
            GetComponent<Rigidbody2D>().velocity = new Vector2(GetComponent<Rigidbody2D>().velocity.x, (float)(GetComponent<Rigidbody2D>().velocity.y - speed / 4));
        }
    }

    void OnCollisionEnter2D(Collision2D coll) {
        if (coll.gameObject.tag == "cannonball") {
            gameScript.Score += point;
            cannonball.combo ++;
            gameScript.spawnTimeE4 -= 15;
            soundPlayer.enemy4Play = true;
            Debug.Log("cannon hit enemy4");
            Destroy(gameObject);
        }

        if (coll.gameObject.tag == "castle")
        {
            gameScript.Health -= attack; //minus attack amount from health 
            soundPlayer.hitCastle = true;
            Debug.Log("Enemy4 hit castle");
            Destroy(gameObject);
        }

        if (coll.gameObject.tag == "MegaCannonball") {
            gameScript.Score += point;
            soundPlayer.enemy4Play = true;
            Debug.Log("cannon hit enemy4");
            Destroy(gameObject);
        }
    }
}

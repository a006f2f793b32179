/*
 * Walks an enemy left at a random speed until a collision decides what happens to it. A cannonball
 * kill is worth 8 points, a mega cannonball kill gives points only, and a castle hit costs one
 * health. In every case the enemy is removed through the same static fields that Enemy1 uses.
 */
using UnityEngine;

public class Enemy2 : MonoBehaviour {
    public Animator anim;
    public double speed;
    private int point = 8;
    private int attack = 1; //amount of damage


    // Use this for initialization
    void Start () {

        speed = Random.Range(0.8f, 1.8f); // making speed of enemies rng
        anim = GetComponent<Animator>();
        anim.Play("walk2");

    }
	
	// Update is called once per frame
	void Update () {

        // Horizontal velocity is set again every frame, and only the y component is left to
        // physics.
        GetComponent<Rigidbody2D>().velocity = new Vector2((float)-speed, GetComponent<Rigidbody2D>().velocity.y);
    }

    void OnCollisionEnter2D(Collision2D coll) {
        if (coll.gameObject.tag == "cannonball") {
            gameScript.Score += point;
            // A direct kill cuts 8 off the running Enemy2 spawn countdown, so the next one comes
            // sooner.
            gameScript.spawnTimeE2 -= 8;
            cannonball.combo ++;
            soundPlayer.enemy2Play = true;
            Debug.Log("cannon hit enemy2");
            Destroy(gameObject);
        }

        if (coll.gameObject.tag == "castle") {
            gameScript.Health -= attack; //minus attack amount from health
            soundPlayer.hitCastle = true;
            Debug.Log("Enemy2 hit castle");
            Destroy(gameObject);
        }

        // A mega cannonball kill does not add to the combo or change the spawn countdown.
        if (coll.gameObject.tag == "MegaCannonball") {
            gameScript.Score += point;
            soundPlayer.enemy2Play = true;
            Debug.Log("cannon hit enemy2");
            Destroy(gameObject);
        }
    }

}

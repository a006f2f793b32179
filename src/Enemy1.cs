/*
 * Walks an enemy left at a random speed until a collision decides what happens to it. A cannonball
 * or mega cannonball scores it, and a castle hit costs one health. In every case the enemy is
 * removed, and the results go into static fields on gameScript, cannonball and soundPlayer.
 */
using UnityEngine;

public class Enemy1 : MonoBehaviour {

    public Animator anim;
    public double speed;
    private int point = 5;
    private int attack = 1; //amount of damage


    // Use this for initialization
    void Start () {

        speed = Random.Range(0.8f, 1.8f); // making speed of enemies rng
        anim = GetComponent<Animator>();
        anim.Play("walk");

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
            // A direct cannonball kill also cuts 5 off the running Enemy1 spawn countdown and adds
            // to the combo.
            gameScript.spawnTimeE1 -= 5;
            cannonball.combo ++;
            soundPlayer.enemy1Play = true;
            Debug.Log("cannon hit enemy1");
            Destroy(gameObject);
        }

        if (coll.gameObject.tag == "castle") {
            gameScript.Health -= attack; //minus attack amount from health
            soundPlayer.hitCastle = true;
            Debug.Log("Enemy1 hit castle");
            Destroy(gameObject);
        }

        // A mega cannonball kill gives points only, with no combo or spawn countdown change.
        if (coll.gameObject.tag == "MegaCannonball") {
            gameScript.Score += point;
            soundPlayer.enemy1Play = true;
            Debug.Log("cannon hit enemy1");
            Destroy(gameObject);
        }

    }

}

using UnityEngine;

public class MegaCB : MonoBehaviour {

    public GameObject megaCB;

    // Use this for initialization
    void Start() {

    }

    // Update is called once per frame
    void Update() {
        // Speed rises by 0.3 every frame, so the mega ball keeps accelerating to the right.
        GetComponent<Rigidbody2D>().velocity = new Vector2(GetComponent<Rigidbody2D>().velocity.x + 0.3f, GetComponent<Rigidbody2D>().velocity.y);

        // At x 5.88 the ball is off screen and is removed.
        if (transform.position.x >= 5.88f) {
            Destroy(megaCB);
        }
    }
}

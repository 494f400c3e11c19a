/*
 * Launches itself along its local up axis at start, and removes itself when it touches something
 * whose name differs from its own.
 */
using UnityEngine;

public class Bullet : MonoBehaviour {
    public float bulletForce = 10;
	// Use this for initialization
	void Start () {
        // VelocityChange adds 20 units/s no matter the mass.
        rigidbody.AddRelativeForce(new Vector3(0, 20, 0), ForceMode.VelocityChange);
	}

    void OnCollisionEnter(Collision collision) {
        foreach (ContactPoint contact in collision.contacts) {
            
            if (collision.gameObject.name != gameObject.name) {
                Destroy(gameObject);
            }
        }
    }
}

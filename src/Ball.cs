using UnityEngine;

/// <summary>
/// Cannonball that falls, explodes on its first contact and disappears 1.4 s later.
/// </summary>
public class Ball : MonoBehaviour {
    public GameObject explosionParticle;
    public GameObject explosion;
    public int gravity = 100;
	// Use this for initialization
	void Start () {
        rigidbody.AddForce(Vector3.down * gravity);	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    void OnCollisionEnter(Collision other) {
        // Only the first contact point explodes, so a multi-point hit spawns one explosion.
        foreach (ContactPoint contact in other.contacts) {
            audio.Play();
            Instantiate(explosionParticle, gameObject.transform.position, transform.rotation);
            Instantiate(explosion, gameObject.transform.position, transform.rotation);
            // Turned kinematic and trigger so it stops and no longer collides during the 1.4 s
            // before it is destroyed.
            rigidbody.isKinematic = true;
            collider.isTrigger = true;
            Destroy(gameObject, 1.4f);
            break;
        }
    }
}

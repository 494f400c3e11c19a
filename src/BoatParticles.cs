/*
 * Fires a shot effect from a pivot on a fixed interval, and removes the boat when a cannon ball
 * enters its trigger.
 */
using UnityEngine;
using System.Collections;

public class BoatParticles : MonoBehaviour {
    public GameObject deathParticle;
    public GameObject particleShoot;
    public GameObject pivotForParticle;
    public float time = 3;
	// Use this for initialization
	void Start () {
        StartCoroutine(shoot());
	}

    /// <summary>
    /// Each pass waits time seconds, spawns the shot and starts a new pass, so with time 3 the
    /// shots come 3, 6 and 9 s after start.
    /// </summary>
    IEnumerator shoot() {
        yield return new WaitForSeconds(time);
        Instantiate(particleShoot, pivotForParticle.transform.position, pivotForParticle.transform.rotation);
        StartCoroutine(shoot());
    }
	
	// Update is called once per frame
	void Update () {
	
	}

    void OnTriggerEnter(Collider other) {
        switch (other.tag) {
            case "CannonBall":
                Instantiate(deathParticle, transform.position, transform.rotation);
                // Ends the shooting chain before the boat goes.
                StopAllCoroutines();
                Destroy(gameObject);
                break;
        }
    }
}

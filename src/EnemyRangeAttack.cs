/*
 * Watches a trigger for the player, turns the whole enemy toward them and drives the parent
 * EnemyRangeController's shot loop. The controller's end step calls back into startAtk or
 * startAtkRobot, so the chain runs while the player stays inside. With timeBetweenAtk 3, a shot
 * leaves about every 3.47 s once the controller's 0.27 s and 0.2 s waits are added.
 */
using UnityEngine;
using System.Collections;

public class EnemyRangeAttack : MonoBehaviour {
    private bool gotTheTarget;
    private bool attacking;
    private GameObject player;
    private GameObject father;
    public bool isRobot;
    public Transform helper;
    public float timeBetweenAtk = 3;
	// Use this for initialization
	void Start () {
       // Must sit under the enemy object, because the controller is looked up on that parent.
       father = transform.parent.gameObject;
	}

	// Update is called once per frame
	void Update () {
        if (gotTheTarget) {
            // The helper takes the player's x and z but this object's height, and then the root
            // turns to face it.
            helper.position = new Vector3(player.transform.position.x, this.transform.position.y, player.transform.position.z);
            transform.root.LookAt(helper); 
        }
	}

    void OnTriggerEnter(Collider other) {
        switch (other.tag) {
            case "Player":
                if (!isRobot) {
                    gotTheTarget = true;
                    player = other.gameObject;
                    // An entry starts an attack chain only when none is running, so leaving and
                    // entering again during the wait keeps a single chain.
                    if (!attacking) StartCoroutine(startAtk());
                } else {
                    gotTheTarget = true;
                    player = other.gameObject;
                    if (!attacking) StartCoroutine(startAtkRobot());
                }

                
			break;
		}
    }

    public IEnumerator startAtk() {
        // Leaving clears gotTheTarget, so the next pass sets attacking to false and the chain
        // stops. A pass that is already waiting still calls the controller once.
        attacking = gotTheTarget;
        if (gotTheTarget) {
            yield return new WaitForSeconds(timeBetweenAtk);
            StartCoroutine(father.GetComponent<EnemyRangeController>().startAtk());
        }

        yield return new WaitForSeconds(0);
    }

    public IEnumerator startAtkRobot() {
        attacking = gotTheTarget;
        if (gotTheTarget) {
            yield return new WaitForSeconds(timeBetweenAtk);
            StartCoroutine(father.GetComponent<EnemyRangeController>().startAtkRobot());
        }

        yield return new WaitForSeconds(0);
    }

    void OnTriggerExit(Collider other) {

        switch (other.tag) {
            case "Player":

                gotTheTarget = false;

            break;
        }
    }
}

/*
 * Drops volleys of balls at random points around its position, one ball every 0.1 s, then waits
 * timeBetweenShoots and starts the next volley. With three balls and a 3 s pause, a volley repeats
 * every 3.3 s until killMe removes the object.
 */
using UnityEngine;
using System.Collections;

public class CannonBall : MonoBehaviour {
    public GameObject ball;
    public int amountOfBalls = 3;
    public float timeBetweenShoots = 3;
    // Use this for initialization
    IEnumerator Start () {
        StartCoroutine(generateBalls());
        yield return new WaitForSeconds(0);
        
    }

    IEnumerator generateBalls() {
        for (int i = 0; i < amountOfBalls; i++) {
            Vector3 tempPos = Vector3.zero;
            // Offsets run from 0 to half the box size, so a box 10 units wide puts balls at most 5
            // units either side of the transform.
            float tempX = Random.Range(0, gameObject.GetComponent<BoxCollider>().size.x / 2);
            float tempZ = Random.Range(0, gameObject.GetComponent<BoxCollider>().size.z / 2);
            int randomChance = Random.Range(0, 100);
            // Range(0, 100) gives 0 to 99, so each of the four sign combinations comes up a
            // quarter of the time.
            if (randomChance >= 0 && randomChance < 25) {
                tempX = transform.position.x - tempX;
                tempZ = transform.position.z + tempZ;
            } else if (randomChance >= 25 && randomChance < 50) {
                tempX = transform.position.x + tempX;
                tempZ = transform.position.z - tempZ;
            } else if (randomChance >= 50 && randomChance < 75) {
                tempX = transform.position.x - tempX;
                tempZ = transform.position.z - tempZ;
            } else {
                tempX = transform.position.x + tempX;
                tempZ = transform.position.z + tempZ;
            }

            // Balls start 10 units above this object.
            tempPos = new Vector3(tempX, transform.position.y + 10, tempZ);

            Instantiate(ball, tempPos, ball.transform.rotation);
            yield return new WaitForSeconds(0.1f);
        }

        yield return new WaitForSeconds(timeBetweenShoots);
        StartCoroutine(generateBalls());
    }
	// Update is called once per frame
	void Update () {
	
	}

    public void killMe() {
        Destroy(gameObject);
    }
}

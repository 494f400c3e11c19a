using UnityEngine;

public class CallBoss : MonoBehaviour {

public GameObject bossArea;
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {

	}
	
	/// <summary>
	/// Only the player's collider opens the boss area; it is never hidden again here.
	/// </summary>
	public void OnTriggerEnter(Collider other){
	switch(other.tag){
	case "Player":
		bossArea.SetActive(true);
	break;
	}
	}
}

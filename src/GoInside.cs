/*
 * Moves the player to goTeleport under a camera fade. makeTeleport, run as a coroutine, sets the
 * respawn point and fades to black over one second. It then moves the player while cameraBack
 * fades back in.
 */
using UnityEngine;
using System.Collections;

public class GoInside : MonoBehaviour {
public Transform goTeleport;
public GameObject light1;
public GameObject light2;
private GameObject player;
public GameObject spawnPoint;

	// Use this for initialization
	void Start () {
	// makeTeleport uses this cached player, so Start must run before it.
	player = GameObject.FindGameObjectWithTag("Player");
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	
	public IEnumerator makeTeleport(){
	player.GetComponent<LifeManager>().spawPoint1 = spawnPoint;
	iTween.CameraFadeAdd();
	iTween.CameraFadeTo(iTween.Hash("amount",1,"time",1,"oncompletetarget",gameObject,"oncomplete","cameraBack"));
	yield return new WaitForSeconds(1);
	player.transform.position = goTeleport.position;
	}
	

	
	public void cameraBack(){
	iTween.CameraFadeAdd();
	iTween.CameraFadeTo(0,1);
	}
	
}

/*
 * Trigger zone that, when a Player-tagged collider enters, either slides the arrow to a point or
 * destroys it, then destroys itself.
 */
using UnityEngine;

public class MoveArrow : MonoBehaviour {

	public GameObject arrow;
	public GameObject arrowGoPoint;
	/// <summary>
	/// False moves the arrow; true destroys it.
	/// </summary>
	public bool moveOrDelete;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	void OnTriggerEnter(Collider other){

		switch(other.gameObject.tag){
			
		case "Player":
			if (moveOrDelete == false) {
				// A one-second linear move that ignores time scale, then calls "up" on the arrow.
				iTween.MoveTo(arrow, iTween.Hash ("position", arrowGoPoint.transform.position, 
				                                 "time", 1f,  "easetype", iTween.EaseType.linear, 
				                                 "oncompletetarget", arrow, "oncomplete", "up", "ignoretimescale", true)); 
				Destroy (gameObject);
			} else{
					Destroy(arrow.gameObject);
					Destroy(gameObject);
				}
			break;
		}
	}
}

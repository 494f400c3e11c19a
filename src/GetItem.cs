/*
 * When a Player-tagged collider enters the trigger, this reads that player's LifeManager flags.
 * Outside the space chapter and the pirate door, it reveals the compass object, or else the map
 * object when the map flag is set.
 */
using UnityEngine;

public class GetItem : MonoBehaviour {

public bool spaceChapter;
public bool isThisDoorPirate;
public bool isThisCanonPirate;
public GameObject doorSpace;
public GameObject doorPirate;
public GameObject compass;
public GameObject map;

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	void OnTriggerEnter(Collider other){
	switch(other.tag){
	case "Player":
		if(spaceChapter){
			if(other.gameObject.GetComponent<LifeManager>().gotCard == true){
			}
		}else{
		if(isThisDoorPirate){
			if(other.gameObject.GetComponent<LifeManager>().gotKey == true){
			}
		}else{
			// The compass check comes first, so with both flags set only the compass shows.
			if(other.gameObject.GetComponent<LifeManager>().gotCompass == true){
			compass.gameObject.SetActive(true);
			}else{
				if(other.gameObject.GetComponent<LifeManager>().gotMap == true){
				map.gameObject.SetActive(true);
				}
			}
		}
		if(isThisCanonPirate){
			if(other.gameObject.GetComponent<LifeManager>().gotBombAmmo == true){
			}
		}
		}
	break;
	}
	}
}

using UnityEngine;

public class SceneInstantiate : MonoBehaviour {

public GameObject[] objetos;

	// Use this for initialization
	void Start () {
		for (int i = 0; i < objetos.Length; i++) {
				// Every prefab spawns at the same fixed point, keeping its own rotation.
				Instantiate(objetos[i], new Vector3(150.0f, -150.0f , 150.0f), objetos[i].transform.rotation);
		}
	}
	
	void Awake(){
	
	}
	
	// Update is called once per frame
	void Update () {
	}
}

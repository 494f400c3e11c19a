using UnityEngine;

public class RotateObject : MonoBehaviour {

public float rotateSpeed = 25f;
public bool isBasket;

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	
	// Baskets spin about y, other objects about z, at rotateSpeed degrees per second.
	if(isBasket == false){
	gameObject.transform.Rotate(new Vector3(0,0,rotateSpeed) * Time.deltaTime);
	}else{
	gameObject.transform.Rotate(new Vector3(0,rotateSpeed,0) * Time.deltaTime);
	}
	}
}

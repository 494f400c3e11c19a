using UnityEngine;

public class GetPosition : MonoBehaviour {
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        
    }

    /// <summary>
    /// Logs this object's screen position in the editor while it is selected; the object
    /// "CameraInterface" must exist.
    /// </summary>
    void OnDrawGizmosSelected() {
        Debug.Log (gameObject.name + "----" + GameObject.Find("CameraInterface").GetComponent<Camera>().WorldToScreenPoint(transform.position));
        
    }
}

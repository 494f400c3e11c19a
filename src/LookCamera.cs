using UnityEngine;

/// <summary>
/// Turns this object to face the main camera every frame.
/// </summary>
public class LookCamera : MonoBehaviour {

// Use this for initialization
void Start () {
}

// Update is called once per frame
void LateUpdate () {
// LateUpdate runs after movement, so the facing uses the camera's final position for the frame.
gameObject.transform.LookAt(Camera.mainCamera.transform);
}
}

/*
 * Fades a hit effect while keeping it turned toward the main camera, and removes it after 1.2 s.
 */
using UnityEngine;

public class FadeHit : MonoBehaviour {

	// Use this for initialization
	void Start () {
        Destroy(gameObject, 1.2f);
	}
	
	// Update is called once per frame
	void Update () {
        Color temp = gameObject.renderer.material.GetColor("_TintColor");
        // Alpha drops by 0.1 each frame, so from 1 it reaches zero after ten frames.
        temp = new Color(temp.r, temp.g, temp.b, temp.a - 0.1f);
        gameObject.renderer.material.SetColor("_TintColor", temp);
	}

    void LateUpdate() {
        gameObject.transform.LookAt(Camera.main.transform);
    }

    void changeAlpha() {
        
        Color temp = gameObject.renderer.material.GetColor("_TintColor");
    }
}

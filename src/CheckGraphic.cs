/*
 * Reads the high flag from the SoundManager object 0.1 s after start. It then turns soft shadows,
 * SSAO and vignetting on or off together for the main and boss cameras.
 */
using UnityEngine;
using System.Collections;

public class CheckGraphic : MonoBehaviour {
    public Light direct;
    public Camera cameraBoss;
	// Use this for initialization
	IEnumerator Start () {
        yield return new WaitForSeconds(0.1f);
        // Needs a scene object named SoundManager that carries this component; otherwise Find
        // returns null and this line throws.
        bool high = GameObject.Find("SoundManager").GetComponent<SoundManager>().high;
        if (high) {
            direct.shadows = LightShadows.Soft;
            Camera.mainCamera.GetComponent<SSAOEffect>().enabled = true;
            cameraBoss.GetComponent<SSAOEffect>().enabled = true;
            Camera.mainCamera.GetComponent<Vignetting>().enabled = true;
            cameraBoss.GetComponent<Vignetting>().enabled = true;
        } else {
            direct.shadows = LightShadows.None;
            Camera.mainCamera.GetComponent<SSAOEffect>().enabled = false;
            cameraBoss.GetComponent<SSAOEffect>().enabled = false;
            Camera.mainCamera.GetComponent<Vignetting>().enabled = false;
            cameraBoss.GetComponent<Vignetting>().enabled = false;
        }
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}

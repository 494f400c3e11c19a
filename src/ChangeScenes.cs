using UnityEngine;
using System.Collections;

public class ChangeScenes : MonoBehaviour {
public string nextScene;
public Camera main2;

	// Use this for initialization
	
	IEnumerator Start(){
		AsyncOperation async;
		// Resets the time scale so a paused scene does not freeze this loader.
		Time.timeScale = 1;
		yield return new WaitForSeconds(0.5f);
		async = Application.LoadLevelAsync(nextScene);
		while(!async.isDone){
		yield return new WaitForSeconds(2);
		}
	}
	
	// Update is called once per frame
	void Update () {
	}
}

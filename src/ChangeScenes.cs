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
		string temp = nextScene;
		async = Application.LoadLevelAsync(temp);
		while(!async.isDone){
		// tempPos is computed but not used; the loop only polls loading every two seconds.
		float tempPos = async.progress *  5.26f/1f;
		tempPos = 5.46f - tempPos;
		yield return new WaitForSeconds(2);
		}
	}
	
	// Update is called once per frame
	void Update () {
	}
}

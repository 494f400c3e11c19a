using UnityEngine;
using System.Collections;

public class MouseClick : MonoBehaviour {
bool clicou = false;
// Use this for initialization
void Start () {

StartCoroutine(myStart());
}

/// <summary>
/// Moves on to the next scene in build order three seconds after start, without waiting for input.
/// </summary>
IEnumerator myStart(){
yield return new WaitForSeconds(3);
Application.LoadLevel(Application.loadedLevel + 1);
}


// Update is called once per frame
void Update () {
}


IEnumerator changeScene(){
yield return new WaitForSeconds(1);
Application.LoadLevel(Application.loadedLevel + 1);
}
}

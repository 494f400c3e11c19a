using UnityEngine;

/// <summary>
/// Holds the heart animation hooks; every method body is currently empty.
/// </summary>
public class HeartBeat : MonoBehaviour {
    Vector3 mainScale;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    public void heartBeatFull() {
        
    }

    public void heartBeatHalf() {
        
    }

    public void heartBeatDieing() {
        
    }

    public void stopItween() {
        
    }
}

using UnityEngine;

/// <summary>
/// Lives on the object "SoundManager"; CheckGraphic reads the graphics quality flag from it.
/// </summary>
public class SoundManager : MonoBehaviour {
    public bool high;
}

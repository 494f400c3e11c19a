using UnityEngine;

/// <summary>
/// On the player: the items found, read by GetItem, and the spawn point, set by GoInside.
/// </summary>
public class LifeManager : MonoBehaviour {
    public bool gotCard;
    public bool gotKey;
    public bool gotCompass;
    public bool gotMap;
    public bool gotBombAmmo;
    public GameObject spawPoint1;
}

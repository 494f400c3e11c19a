using UnityEngine;

/// <summary>
/// On the player; the enemies count a melee weapon hit only while ataking is set.
/// </summary>
public class Movement : MonoBehaviour {
    public bool ataking;
}

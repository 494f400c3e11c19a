using UnityEngine;
using System.Collections;

/// <summary>
/// On the attack area, a child of the enemy root ("father").
/// </summary>
public class EnemyAttack : MonoBehaviour {

    /// <summary>
    /// Started by EnemyController after a hit: sets the enemy this area belongs to running again.
    /// </summary>
    public IEnumerator sendRun() {
        yield return new WaitForSeconds(0);
        transform.parent.GetComponentInChildren<EnemyController>().runTime();
    }
}

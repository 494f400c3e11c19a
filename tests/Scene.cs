/*
 * Base for the test classes: its constructor resets the engine and empties Spawned.all, so each
 * test starts from an empty scene and counts only its own copies. The assembly attribute runs
 * tests one at a time because they share the engine and that static list. Helpers build named and
 * tagged objects, prefab assets that record their copies, a player with Movement and LifeManager,
 * and tagged colliders; Near accepts vectors within 0.001.
 */
using System.Collections.Generic;
using UnityEngine;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts on a new empty scene of the engine stand-in.</summary>
public abstract class Scene {
    protected Scene() {
        Engine.Reset();
        Spawned.all.Clear();
    }

    protected static GameObject Make(string name, Transform parent = null, string tag = "Untagged") {
        var go = new GameObject(name) { tag = tag };
        go.transform.parent = parent;
        return go;
    }

    /// <summary>A prefab asset whose copies are recorded in Spawned.all.</summary>
    protected static GameObject Prefab(string name) {
        var asset = Engine.Prefab(new GameObject(name));
        asset.AddComponent<Spawned>();
        return asset;
    }

    protected static GameObject Player() {
        var player = Make("Player", tag: "Player");
        player.AddComponent<Movement>();
        player.AddComponent<LifeManager>();
        return player;
    }

    protected static void Near(Vector3 expected, Vector3 actual) {
        Xunit.Assert.True(Vector3.Distance(expected, actual) < 1e-3f, expected + " expected, " + actual + " found");
    }

    /// <summary>
    /// The object is named from its tag plus " object", so a test can Find it by that name, for
    /// example "RangedWeapon object".
    /// </summary>
    protected static Collider Touch(string tag) { return Make(tag + " object", tag: tag).AddComponent<Collider>(); }
}

public class Spawned : MonoBehaviour {
    public static List<GameObject> all = new List<GameObject>();

    /// <summary>
    /// Records each copy as it wakes; the list is static, and only the Scene constructor clears it.
    /// </summary>
    void Awake() { all.Add(gameObject); }
}

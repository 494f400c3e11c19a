// Stand-in of the iTween tweening library (not iTween): only the calls the scripts make. Each tween is
// a component on its target that moves linearly from the value at its start to the end over "time",
// then sends "oncomplete" to "oncompletetarget" (the target when none is given).
using System;
using System.Collections;
using System.Linq;
using UnityEngine;

public class iTween : MonoBehaviour {
    public enum EaseType { linear }

    internal static GameObject cameraFade;
    Action<float> apply;
    float duration, elapsed;
    bool ignoreTimeScale;
    GameObject completeTarget;
    string onComplete;

    public static Hashtable Hash(params object[] args) {
        var table = new Hashtable();
        for (int i = 0; i + 1 < args.Length; i += 2) table[args[i]] = args[i + 1];
        return table;
    }

    public static void MoveTo(GameObject target, Hashtable args) {
        Vector3 from = target.transform.position;
        Vector3 to = args.ContainsKey("position") ? (Vector3)args["position"]
            : new Vector3(Number(args, "x", from.x), Number(args, "y", from.y), Number(args, "z", from.z));
        Add(target, args, t => target.transform.position = from + (to - from) * t);
    }

    /// <summary>Fades the alpha of the target renderer's material colour.</summary>
    public static void FadeTo(GameObject target, Hashtable args) {
        Material material = target.renderer.material;
        float from = material.color.a, to = Number(args, "alpha", from);
        Add(target, args, t => {
            Color c = material.color;
            material.color = new Color(c.r, c.g, c.b, from + (to - from) * t);
        });
    }

    public static void Stop(GameObject target) {
        foreach (var tween in target.components.OfType<iTween>().ToList()) {
            tween.enabled = false;
            Destroy(tween);
        }
    }

    /// <summary>The full-screen fade object, made once, black at alpha 0.</summary>
    public static GameObject CameraFadeAdd() {
        if (cameraFade == null) {
            cameraFade = new GameObject("iTween Camera Fade");
            cameraFade.AddComponent<Renderer>().material.color = new Color(0, 0, 0, 0);
        }
        return cameraFade;
    }

    public static void CameraFadeTo(Hashtable args) {
        args["alpha"] = args["amount"];
        FadeTo(cameraFade, args);
    }

    public static void CameraFadeTo(float amount, float time) { CameraFadeTo(Hash("amount", amount, "time", time)); }

    static float Number(Hashtable args, string key, float otherwise) {
        return args.ContainsKey(key) ? Convert.ToSingle(args[key]) : otherwise;
    }

    static void Add(GameObject target, Hashtable args, Action<float> apply) {
        var tween = target.AddComponent<iTween>();
        tween.apply = apply;
        tween.duration = Number(args, "time", 1);
        tween.ignoreTimeScale = args["ignoretimescale"] is true;
        tween.completeTarget = (GameObject)args["oncompletetarget"] ?? target;
        tween.onComplete = (string)args["oncomplete"];
    }

    void Update() {
        elapsed += ignoreTimeScale ? Time.unscaledDeltaTime : Time.deltaTime;
        bool done = elapsed >= duration - 1e-4f;
        apply(done ? 1 : elapsed / duration);
        if (done) {
            enabled = false;
            Destroy(this);
            if (onComplete != null) completeTarget.SendMessage(onComplete);
        }
    }
}

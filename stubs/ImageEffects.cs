// Stand-ins of the two camera image effects (screen-space ambient occlusion and vignetting) that
// CheckGraphic switches: plain components with nothing to draw.
using UnityEngine;

public class SSAOEffect : MonoBehaviour { }

public class Vignetting : MonoBehaviour { }

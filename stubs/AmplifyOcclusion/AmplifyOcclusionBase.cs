// Stand-in for the Amplify Occlusion plug-in's base component (the plug-in is not available here):
// the game's AmplifyOcclusionEffect derives from it; nothing is rendered.
using UnityEngine;

public class AmplifyOcclusionBase : MonoBehaviour
{
}

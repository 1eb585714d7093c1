using UnityEngine;
using UnityEngine.Rendering;
#if UNITY_5_4_OR_NEWER
using UnityEngine.Rendering;
#endif
#if UNITY_5_6_OR_NEWER
using UnityEngine.Experimental.Rendering;
#endif

[ExecuteInEditMode, AddComponentMenu( "Image Effects/Amplify Occlusion" )]
public class AmplifyOcclusionEffect : AmplifyOcclusionBase
{
}

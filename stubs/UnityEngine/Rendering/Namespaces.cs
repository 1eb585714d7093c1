// Stand-in for the UnityEngine.Rendering and UnityEngine.Experimental.Rendering namespaces (Unity
// not available here): the game imports them; one small type each keeps the namespaces present.
namespace UnityEngine.Rendering
{
	public enum ShadowCastingMode { Off, On, TwoSided, ShadowsOnly }
}

namespace UnityEngine.Experimental.Rendering
{
	public enum GraphicsFormat { None, R8G8B8A8_UNorm }
}

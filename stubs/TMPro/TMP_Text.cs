// Stand-in for TextMesh Pro's text components (TextMesh Pro is not available here): they hold the text
// the game writes; nothing is drawn.
using UnityEngine.UI;

namespace TMPro
{
	public abstract class TMP_Text : MaskableGraphic
	{
		public virtual string text { get; set; }
	}

	/// <summary>TextMesh Pro text in the world.</summary>
	public class TextMeshPro : TMP_Text
	{
	}

	/// <summary>TextMesh Pro text on a UI canvas.</summary>
	public class TextMeshProUGUI : TMP_Text
	{
	}
}

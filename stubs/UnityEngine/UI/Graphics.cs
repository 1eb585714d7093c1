// Stand-in for UnityEngine.UI's Graphic, MaskableGraphic, Image, Text and AspectRatioFitter
// (Unity is not available here): they hold what they are given; nothing is drawn or laid out.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
	[RequireComponent(typeof(RectTransform))]
	public abstract class Graphic : UIBehaviour
	{
		static Material defaultMaterial;
		Material assignedMaterial;

		public virtual Color color { get; set; } = Color.white;

		public virtual Material material
		{
			get
			{
				if (assignedMaterial != null)
					return assignedMaterial;
				if (defaultMaterial == null)
					defaultMaterial = new Material { name = "Default UI Material" };
				return defaultMaterial;
			}
			set { assignedMaterial = value; }
		}

		public RectTransform rectTransform { get { return transform as RectTransform; } }
	}

	public abstract class MaskableGraphic : Graphic { }

	public class Image : MaskableGraphic
	{
		public enum Type { Simple, Sliced, Tiled, Filled }

		public Sprite sprite { get; set; }
		public Type type { get; set; }
		public bool preserveAspect { get; set; }
	}

	public class Text : MaskableGraphic
	{
		public virtual string text { get; set; } = "";
		public Font font { get; set; }
		public bool resizeTextForBestFit { get; set; }
		public int resizeTextMinSize { get; set; } = 10;
		public int resizeTextMaxSize { get; set; } = 40;
		public TextAnchor alignment { get; set; }
	}

	public class AspectRatioFitter : UIBehaviour
	{
		public enum AspectMode { None, WidthControlsHeight, HeightControlsWidth, FitInParent, EnvelopeParent }

		/// <summary>
		/// Setting the mode or the ratio resizes nothing here; Unity's fitter sets the
		/// RectTransform's width or height from them.
		/// </summary>
		public AspectMode aspectMode { get; set; }
		public float aspectRatio { get; set; } = 1f;
	}
}

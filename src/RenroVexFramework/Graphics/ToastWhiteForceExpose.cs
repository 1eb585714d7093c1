using UnityEngine;

namespace RenroVexFramework.Graphics
{
	/// <summary>
	/// Gives the toast materials how far they are washed to white (0 = normal colours).
	/// </summary>
	public class ToastWhiteForceExpose : MonoBehaviour
	{
		public Material[] materials;
		public string propertyName = "_WhiteForce";

		public void SetForce(float force)
		{
			foreach (Material material in materials)
			{
				material.SetFloat(propertyName, force);
			}
		}
	}
}

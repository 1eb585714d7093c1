using UnityEngine;

namespace RenroVexFramework.Graphics
{
	/// <summary>
	/// Gives a material the distance from this object to the target.
	/// </summary>
	public class DistanceExpose : MonoBehaviour
	{
		public Material material;
		public string propertyName = "_Distance";
		public Transform target;

		public void SetValues()
		{
			material.SetFloat(propertyName, Vector3.Distance(transform.position, target.position));
		}
	}
}

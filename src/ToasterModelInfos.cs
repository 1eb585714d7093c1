/*
 * Holds the model's left and right button transforms plus up and down position values.
 */
using UnityEngine;

[RequireComponent(typeof(ToasterColorSet))]
public class ToasterModelInfos : MonoBehaviour
{
	[Header("Boutons : Objets")]
	public Transform buttonLeft;
	public Transform buttonRight;
	[Header("Boutons : Positions")]
	public float buttonUpPos = 0.7f;
	public float buttonDownPos = -0.4f;
}

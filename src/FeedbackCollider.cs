/*
 * On every 2D collision, triggers each listed feedback where it is, then moves each positioned
 * feedback to the first contact point before triggering it.
 */
using UnityEngine;
using System.Collections.Generic;

public class FeedbackCollider : MonoBehaviour {

	[Tooltip("Those will be triggered without moving.")]
	public List<IFeedback_Obj> feedbacks = new List<IFeedback_Obj>();

	[Tooltip("Those will be placed at collision center before being triggered.")]
	public List<IFeedback_Obj> positionedFeedbacks = new List<IFeedback_Obj>();

	void OnCollisionEnter2D(Collision2D coll)
	{
		foreach(IFeedback_Obj f in feedbacks)
		{
			f.item.Feedback();
		}
		foreach(IFeedback_Obj f in positionedFeedbacks)
		{
			// Positioned feedbacks that are not components, and collisions with no contacts, are
			// skipped rather than triggered in place.
			if(f.item is Component && coll.contacts.Length > 0)
			{
				(f.item as Component).transform.position = coll.contacts[0].point;
				f.item.Feedback();
			}
		}
	}
}

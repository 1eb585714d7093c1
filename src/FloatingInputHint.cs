/*
 * Keeps a hint canvas over one or two followed transforms and upright every frame, and forwards
 * icon changes to its view's lookup table. StartFollow replaces the targets and snaps the canvas
 * into place before following starts; disabling stops following.
 */
using UnityEngine;
using System.Collections.Generic;

public class FloatingInputHint : MonoBehaviour {

	List<Transform> followed = new List<Transform>();
	public InputIconView iconView;
	bool following;
	public Transform canvasTransform;

	void OnDisable()
	{
		following = false;
	}

	void Update()
	{
		if(following)
		{
			canvasTransform.position = GetMiddlePoint();
		}
		canvasTransform.rotation = Quaternion.identity;
	}

	Vector3 GetMiddlePoint()
	{
		if(followed.Count <= 0)
			return Vector2.zero;

		if(followed.Count == 1)
			return followed[0].position;

		// With two targets the point sits 30% of the way from the first to the second: x=0 and
		// x=10 give x=3. Three or more targets give zero.
		if(followed.Count == 2)
			return Vector2.Lerp(followed[0].position, followed[1].position, 0.3f);

		return Vector2.zero;
	}

	public void StartFollow(params Transform[] targets)
	{
		followed.Clear();
		for(int i=0; i<targets.Length; i++)
		{
			followed.Add(targets[i]);
		}
		canvasTransform.rotation = Quaternion.identity;
		canvasTransform.position = GetMiddlePoint();
		following = true;
	}

	public void UpdateIcon(int rewiredPlayer, int actionId)
	{
		iconView.lookTable.DisplayInputIcon(iconView, rewiredPlayer, actionId);
	}
}

/*
 * Scrubs an Animator state by normalized time instead of letting it play. Each frame it plays
 * stateName at curve.Evaluate(time) and steps the Animator by hand, and it does this in edit mode
 * too when executeInEditMode is set. time can be set directly or advanced by speed in Loop or
 * PingPong mode.
 */
using UnityEngine;
[ExecuteInEditMode]
public class AnimationTimeScroll : MonoBehaviour
{
    public bool executeInEditMode;

    [Range(0,1)]
    public float time;
    Animator anim;

	public string stateName;
	int id;

    [Header("Animation")]
	public bool animate;
	public float speed;
	public AnimationTimeScrollMode wrapMode;
	public enum AnimationTimeScrollMode
	{
		Loop,
		PingPong
	}

    public AnimationCurve curve = new AnimationCurve(new Keyframe(0, 0), new Keyframe(1, 1));

	private bool pingPongUp;

	private void OnEnable()
	{
		UpdateState();
	}
	[ContextMenu("Update State")]
	public void UpdateState()
	{
		anim = GetComponent<Animator>();
		// Update uses only this cached hash, so call UpdateState again after changing stateName at
		// runtime.
		id = Animator.StringToHash(stateName);
	}
	void Update ()
	{
        if (!executeInEditMode && !Application.isPlaying)
            return;

        if (anim == null)
            return;

		if (animate)
		{
			if (wrapMode == AnimationTimeScrollMode.Loop)
			{
				time += Time.deltaTime * speed;
				// Loop snaps back to 0 instead of carrying the overshoot, so 1.02 becomes 0, not
				// 0.02.
				if (time > 1)
					time = 0;
			}
			else if (wrapMode == AnimationTimeScrollMode.PingPong)
			{
				int upValue = pingPongUp ? 1 : -1;
				time += Time.deltaTime * speed * upValue;
				if (time > 1)
				{
					time = 1;
					pingPongUp = false;
				}
				else if (time < 0)
				{
					time = 0;
					pingPongUp = true;
				}
			}
		}

		anim.Play(id, -1, curve.Evaluate(time));
        // Stepping the Animator here makes the pose set by Play take effect now.
        anim.Update(Time.deltaTime);
	}
}

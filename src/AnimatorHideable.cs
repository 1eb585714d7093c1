/*
 * Drives a GameObject's visibility through two Animator states. Showing activates the object,
 * resets the Animator with Rebind and plays the enter state, while hiding plays the exit state.
 * The instant variants jump to the end of a state, or, when hiding with disableOnExit, simply
 * deactivate the object. With disableOnExit, the animated hide hands HideInstant to
 * PlayWithExitEvent as the exit callback. Awake caches the Animator and then applies
 * startingState, so every public call does nothing until the Animator is cached.
 */
using UnityEngine;
using UnityEngine.Events;

[RequireComponent(typeof(Animator))]
public class AnimatorHideable : MonoBehaviour, IHideable, IHideableInstant, IFeedback
{
    public string enterState = "Enter";
    public string exitState = "Exit";
    public bool disableOnExit = true;
    public AnimVisibleState startingState = AnimVisibleState.AnimIn;

    protected Animator animator;
    /// <summary>
    /// Flips as soon as a hide starts, not when the exit animation finishes.
    /// </summary>
    private bool hidden = false;

    public bool Hidden { get { return hidden; } }

    protected virtual void Awake()
    {
        animator = GetComponent<Animator>();
        // With the default AnimIn, the object plays its enter animation as soon as it wakes.
        SetVisibleState(startingState);
    }

    public void Feedback()
    {
        Show();
    }

    [ContextMenu("Show")]
    public virtual void Show()
    {
        if (animator == null)
        {
            return;
        }
        hidden = false;
        gameObject.SetActive(true);
        // Rebind resets the Animator, so the pose left by an earlier exit does not carry into the
        // restarted enter state; normalized time 0 then starts that state from its beginning.
        animator.Rebind();
        animator.Play(enterState, -1, 0);
    }
    [ContextMenu("Hide")]
    public virtual void Hide()
    {
        if (animator == null)
        {
            return;
        }
        hidden = true;
        if (disableOnExit)
        {
            // The object stays active through the exit animation; HideInstant, given as the
            // callback, is the step that deactivates it.
            animator.PlayWithExitEvent(exitState, HideInstant);
        }
        else
        {
            animator.Play(exitState, -1, 0);
        }
    }
    public virtual void ShowInstant()
    {
        if (animator == null)
        {
            return;
        }
        hidden = false;
        gameObject.SetActive(true);
        animator.Rebind();
        // Normalized time 1 lands on the last frame of the enter state, with no visible
        // transition.
        animator.Play(enterState, -1, 1);
    }
    public virtual void HideInstant()
    {
        if (animator == null)
        {
            return;
        }
        hidden = true;
        if (disableOnExit)
        {
            gameObject.SetActive(false);
        }
        else
        {
            animator.Play(exitState, -1, 1);
        }
    }

    /// <summary>
    /// Maps the four visible/instant combinations to the four show and hide methods; (false, true)
    /// falls through to HideInstant.
    /// </summary>
    public virtual void SetVisibleState(bool visible, bool instant)
    {
        if (visible && instant)
        {
            ShowInstant();
        }
        else if (visible && !instant)
        {
            Show();
        }
        else if (!visible && !instant)
        {
            Hide();
        }
        else
        {
            HideInstant();
        }
    }

    public virtual void SetVisibleState(AnimVisibleState state)
    {
        if (state == AnimVisibleState.On)
        {
            ShowInstant();
        }
        else if (state == AnimVisibleState.AnimIn)
        {
            Show();
        }
        else if (state == AnimVisibleState.AnimOut)
        {
            Hide();
        }
        else
        {
            // Any state other than On, AnimIn or AnimOut ends up here.
            HideInstant();
        }
    }
}

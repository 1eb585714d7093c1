/*
 * Opens and closes a portal made of a blocking collider, a TeleportOnTrigger and an animator.
 * SetActive plays the open or close sound and animation and always leaves the blocker and
 * teleporter in opposite states: when open, the blocker is off and teleporting is on.
 * SetActiveInstant sets the same state without sounds or transition animations. StartCountdown
 * plays the hint's Countdown animation and opens the portal when that animation exits.
 */
using UnityEngine;
using APPack;

public class Portal : MonoBehaviour, IHideable, IHideableInstant
{
    public PortalHint hint;
    public TeleportOnTrigger teleporter;
    public Collider2D blocker;
    public Animator animator;
    public AudioSource audioSource;
    public AudioClipSet openSound;
    public AudioClipSet closeSound;
    public AudioClipSet stepSound;

    public float animationDuration = 0.25f;
    public bool playAudio = true;

    private bool active;
    public bool Active => active;
    public bool Hidden => !active;

    private void Reset()
    {
        teleporter = GetComponent<TeleportOnTrigger>();
        animator = GetComponent<Animator>();
    }

    private void Awake()
    {
        blocker.enabled = true;
        teleporter.enabled = false;
        // Starts closed: the blocker is on, the teleporter is off and the scale is zero.
        transform.localScale = Vector3.zero;

        teleporter.OnTeleport += PlayStepSound;
    }

    private void OnDestroy()
    {
        teleporter.OnTeleport -= PlayStepSound;
    }

    public void StartCountdown()
    {
        hint.animator.PlayWithExitEvent("Countdown", Show);
    }

    public void PlayStepSound()
    {
        audioSource.PlayOneShotFromSet(stepSound);
    }

    public void SetActive(bool active)
    {
        this.active = active;

        if (active)
        {
            gameObject.SetActive(true);
            audioSource.PlayOneShotFromSet(openSound);
            animator.Play("IN");
        }
        else
        {
            audioSource.PlayOneShotFromSet(closeSound);
            // The GameObject stays active until the OUT animation exits, so the closing animation
            // can play out. PortalSet registers an exit event on this same state.
            animator.PlayWithExitEvent("OUT", () => { gameObject.SetActive(false); });
        }

        blocker.enabled = !active;
        teleporter.enabled = active;
    }

    public void SetActiveInstant(bool visible)
    {
        active = visible;
        blocker.enabled = !visible;
        teleporter.enabled = visible;

        // The hint is reset to OFF only when it is active in the hierarchy.
        if (hint.gameObject.activeInHierarchy)
        {
            hint.animator.Play("OFF");
        }

        // Activating the object first lets the check below play ON or OFF when its parents are
        // active. The final SetActive then leaves it on only when visible.
        gameObject.SetActive(true);

        if (gameObject.activeInHierarchy)
        {
            animator.Play(visible ? "ON" : "OFF");
        }

        gameObject.SetActive(visible);
    }

    public void Show()
    {
        SetActive(true);
    }
    public void Hide()
    {
        SetActive(false);
    }

    public void ShowInstant()
    {
        SetActiveInstant(true);
    }
    public void HideInstant()
    {
        SetActiveInstant(false);
    }
}

/*
 * Toast keeps itself in shared static lists, burns while warming, tracks whether it has been left
 * loose, and crumbles on overlap, pressure, damage or hard impact. Each frame, Update runs
 * HandleWarming and then DecideAbandonState, and FixedUpdate checks for overlaps every 25 steps.
 * Crumbling only hides the object. SetActive(false) then runs OnDisable, which clears the burn,
 * warm and abandon state. Show sets it active again, which runs OnEnable and re-registers it. The
 * static lists and the filter/buffer pair are shared state that every query reuses.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

[RequireComponent(typeof(Rigidbody2D), typeof(Collider2D))]
public class Toast : MonoBehaviour, IHideable, ITeleportable, IHideableInstant,
	IDamageable
{
    /// <summary>
    /// When false, a warming toast has its burn and fire force held at zero instead of advancing;
    /// this one flag applies to every toast.
    /// </summary>
    public static bool CanBurn = true;
    public static float CurrentDefaultScale = 1f;

    /// <summary>
    /// awaken holds every toast not destroyed, active only enabled ones; abandoned ones are tracked
    /// by SetAbandonned.
    /// </summary>
    private static List<Toast> awaken = new List<Toast>();
    private static List<Toast> active = new List<Toast>();
    public static List<Toast> Awaken { get { return awaken; } }
    public static List<Toast> Active { get { return active; } }

    /// <summary>
    /// Kept in step with isAbandonned only through SetAbandonned, whose Contains check keeps each
    /// toast in the list at most once.
    /// </summary>
    public static List<Toast> AbandonnedToasts = new List<Toast>();

    private ContactFilter2D filter2D;
    /// <summary>
    /// Shared by the FixedUpdate overlap check and OverlappingEjector. With three slots, at most
    /// three colliders are reported per query, including this toast's own.
    /// </summary>
    Collider2D[] collBuffer = new Collider2D[3];
    int toastLayerMask;
    Collider2D lastOverlappedToast;
    int fixedFrameCount = 0;

    public bool isAbandonned { get; protected set; }
    public float abandonDelay = 0.5f;

	/// <summary>
	/// Seconds spent visible and away from any ejector; it is reset to zero on ejector contact,
	/// pick-up, hide and disable.
	/// </summary>
	float abandonTimer = 0f;

	public Rigidbody2D rb2D { get; protected set; }
	public Collider2D coll2D { get; protected set; }
    public bool Hidden { get { return !gameObject.activeSelf; } }

	public UnityAction OnTeleport, OnExplode;
    public ToasterSlotButtonEjector lastEjector { get; set; }


    /// <summary>
    /// Holds the last highlight sent to toastColor, so SetHighlight calls it only on a change.
    /// </summary>
    bool hightlighted = false;

    Vector3 lastGroundPos = Vector3.zero;

    [Header("Renderer")]
    public MeshRenderer toastRenderer;

    bool smokeCanceled = false;

    [Range(0f, 1f)]

    public float burnedRatio = 0f;
    public float fireForce = 0f;
    [Header("Burning")]
    public float prewarmDelay = 0.1f;
    public float burningDuration = 3f;

    public ToastColor toastColor;

    TweenProgress warmTimer = new TweenProgress();

    [Header("Explode")]
    public ParticleSystem breadCrumbsPrefab;
    public AudioClip explodeSound;

    public ToastMagnetized Magnetized;

    public bool Burning 
    { 
        get
        {
            // Burning starts only after the prewarm timer has finished while warming.
            return warming && warmTimer.HasEnded;
        }
    }
    public bool warming = false;

    void Awake()
    {

        // Runs once per object, so a toast stays in awaken while hidden and leaves only in
        // OnDestroy.
        awaken.Add(this);

        rb2D = GetComponent<Rigidbody2D>();
        coll2D = GetComponent<Collider2D>();

        // The duration is read once here, so later changes to prewarmDelay don't reach the timer.
        warmTimer.SetDuration(prewarmDelay);

        Scale(CurrentDefaultScale);

        // Only the mask flag is set here; OverlappingEjector and TouchingThings write the actual
        // mask before each query.
        filter2D.useLayerMask = true;
        toastLayerMask = 1 << LayerMask.NameToLayer("Toast");
        // Bit 0 is added so the default layer is also checked for overlaps.
        toastLayerMask |= 1;
    }

    void OnDestroy()
    {
        awaken.Remove(this);
    }

    void OnEnable()
    {
        // The Contains guard keeps active free of duplicates across repeated enables.
        if (!active.Contains(this))
        {
            active.Add(this);
        }
        Map.PhysicsObjects.Add(rb2D);

        // Show sets active on an already active object, so its real effect here is stopping
        // warming and rewinding the warm timer.
        Show();
    }

    void OnDisable()
    {
        // Disabling resets abandon, burn and warm state so a reused pooled toast starts fresh.
        active.Remove(this);
        Map.PhysicsObjects.Remove(rb2D);

        SetAbandonned(false);

        SetBurnedAmount(0f, 0f);
        abandonTimer = 0f;

        warming = false;
        warmTimer.Progress = 0f;
        warmTimer.Use();
    }

    void Update()
    {

        HandleWarming();
		DecideAbandonState();
    }

    void FixedUpdate()
    {
        fixedFrameCount++;

        // Overlap check runs every 25 physics steps; a toast still overlapping the same other one
        // at the next check is crumbled.
        if (fixedFrameCount >= 25)
        {
            // Radius 0.08 matches the red sphere drawn by OnDrawGizmos.
            int collCount = Physics2D.OverlapCircleNonAlloc(transform.position, 0.08f, collBuffer, toastLayerMask);

            for (int i = 0; i < collCount; i++)
            {
                if (collBuffer[i] != coll2D)
                {
                    if(collBuffer[i] == lastOverlappedToast)
                    {
                        DestroyInCrumbs();
                    }

                    // DestroyInCrumbs does not end the loop, so later buffer entries still
                    // overwrite the stored collider.
                    lastOverlappedToast = collBuffer[i];
                }
            }

            // A count of one or zero means only this toast's own collider or nothing was found.
            // The memory is cleared, so a new neighbour must again be seen at two checks in a row.
            if(collCount <= 1)
            {
                lastOverlappedToast = null;
            }

            fixedFrameCount = 0;
        }

    }

    void OnDrawGizmos()
    {
        Gizmos.color = Color.red;
        Gizmos.DrawSphere(transform.position, 0.08f);


    }

    void OnCollisionEnter2D(Collision2D coll)
    {
        // Only almost fully burnt toast crumbles on impact: at once against layer 12, else on a
        // hard hit above 8 that leaves it nearly still.
        if(burnedRatio >= 0.98f)
        {
            if(coll.gameObject.layer == 12)
            {
                DestroyInCrumbs();
                return;
            }

            // Example: at burnedRatio 0.99, a hit with relative speed 9 that leaves the toast
            // moving at 0.5 crumbles it, while the same hit leaving it at 2 does not.
            if(coll.relativeVelocity.magnitude > 8f)
            {
                if(rb2D.velocity.magnitude < 1f)
                {
                    DestroyInCrumbs();
                }
            }
        }
    }

    protected void HandleWarming()
    {

        if(warming == false)
        {
            if (fireForce > 0f)
            {
                // Out of the slot, fire force fades by one per second, so from 1 it reaches 0
                // after one second.
                fireForce -= Time.deltaTime;
                fireForce = fireForce < 0f ? 0f : fireForce;
            }

            // Out of the slot, any running or finished warm timer is cleared, so warming again
            // means another prewarm delay.
            if (warmTimer.Updating || warmTimer.HasEnded)
            {
                warmTimer.StopTween();
                warmTimer.Use();
            }
        }
        else
        {
            // On the first warming frame the timer is restarted; updating starts on the next
            // frame.
            if(warmTimer.HasEnded == false && warmTimer.Updating == false)
            {
                warmTimer.RestartTween();
            }
            else if(CanBurn)
            {
                // The timer advances only while CanBurn holds; otherwise it stays paused where it
                // was.
                warmTimer.UpdateTween();

                if (fireForce < 1f)
                {
                    // Fire force climbs by one per second up to 1, so from 0 it reaches the cap in
                    // one second.
                    fireForce += Time.deltaTime;
                    fireForce = fireForce > 1f ? 1f : fireForce;
                }

                if (warmTimer.HasEnded)
                {
                    if(burningDuration > 0f)
                    {
                        // Burns from 0 to 1 over burningDuration seconds; with 3 seconds, 1/3 per
                        // second.
                        burnedRatio += Time.deltaTime * (1f / burningDuration);
                        burnedRatio = Mathf.Clamp01(burnedRatio);
                    }
                    else
                    {
                        burnedRatio = 1f;
                    }

                    smokeCanceled = false;
                }
            }
            else
            {
                // With burning disabled, a warming toast is held fully unburnt.
                burnedRatio = 0f;
                fireForce = 0f;

                if (!smokeCanceled)
                    smokeCanceled = true;
            }
        }

        if(toastColor != null)
            UpdateBurnColor();
    }

    public void SetBurnedAmount(float _burned, float _fireForce)
    {
        burnedRatio = _burned;
        fireForce = _fireForce;

        UpdateBurnColor();
    }

    public void UpdateBurnColor()
    {
        toastColor.SetBurned(burnedRatio, fireForce);
    }

    public void ApplyPressure()
    {
        // Pressure crumbles at 0.95, a lower bar than the 0.98 used for impacts.
        if (burnedRatio >= 0.95f) 
        {
            DestroyInCrumbs();
        }
    }

    public bool TakeDamage()
    {
        // Any damage crumbles the toast whatever its burn, and the call always reports success.
        DestroyInCrumbs();

        return true;
    }

	public void DestroyInCrumbs()
	{

        // OnExplode is raised first, while the toast is still active and in place.
        EventExt.Raise(OnExplode);

        // The shared crumb system is reused; a prefab copy is made only if none exists.
        ParticleSystem breadCrumbs = BreadCrumbs.Current;

		if (breadCrumbs == null) 
		{
			breadCrumbs = Instantiate (breadCrumbsPrefab.gameObject).GetComponent<ParticleSystem> ();
		}

		breadCrumbs.transform.position = transform.position;
		// Ten particles are emitted from the single shared system at the toast's position.
		breadCrumbs.Emit (10);

        AudioSource sfxToast = SFXToast.Current;

        if (sfxToast == null)
        {
            sfxToast = new GameObject("SFXToast", typeof(AudioSource), typeof(SFXToast)).GetComponent<AudioSource>();
        }

		sfxToast.transform.position = transform.position;
		sfxToast.PlayOneShot(explodeSound);

        // Hide deactivates rather than destroys, so OnDisable resets the toast and it stays in
        // awaken for reuse.
        Hide();

    }

	public void SetHighlight(bool state)
	{

		if (hightlighted != state) 
		{
			hightlighted = state;

			// Highlight is all or nothing: 1 when on, 0 when off.
			float highlightStrength = state ? 1 : 0;

            toastColor.SetHighlight(highlightStrength);
		}
	}

    public void OnPickUp()
    {
        // The loose timer restarts from zero, so the abandon delay counts again from pick-up.
        SetAbandonned(false);

        SetHighlight(false);

        abandonTimer = 0f;
    }

	public void SetAbandonned(bool value)
	{
		// Repeated calls with the same value change nothing, and clearing the flag also drops the
		// highlight.
		isAbandonned = value;

		bool wasInAbandonList = AbandonnedToasts.Contains(this);

		if (!wasInAbandonList && value) 
		{
			AbandonnedToasts.Add(this);
		}
		else if (wasInAbandonList && !value) 
		{
			AbandonnedToasts.Remove(this);
		}

        if (!value)
        {
            SetHighlight(false);
        }
    }

    void DecideAbandonState()
    {
        if (Hidden)
        {
            abandonTimer = 0f;

            if (isAbandonned || hightlighted)
            {
                SetAbandonned(false);
                SetHighlight(false);
            }

            return;
        }

        // A toast touching the ejector layer 14 counts as held in a slot and is never abandoned.
        if (OverlappingEjector())
        {
            abandonTimer = 0f;

            SetAbandonned(false);
            return;
        }

        // Example: with abandonDelay 0.5 at 60 frames per second, the timer must pass 0.5, so the
        // toast is marked abandoned after about 31 frames away from an ejector.
        abandonTimer += Time.deltaTime;


        // Loose for longer than abandonDelay marks it abandoned; it is re-evaluated every frame.
        if (abandonTimer > abandonDelay)
        {

            SetAbandonned(true);
            return;
            
        }
        else
        {
            SetAbandonned(false);
        }


    }

    bool OverlappingEjector()
    {
        // Returns false while the object or component is disabled, so no query runs on an inactive
        // collider.
        if (!isActiveAndEnabled) return false;

        // Every query rewrites the shared filter's mask and trigger flag, so each method must set
        // both before overlapping.
        filter2D.layerMask = 1 << 14;
        filter2D.useTriggers = true;

        // Only whether the count is above zero matters, so the three-slot cap has no effect on the
        // result.
        int collCount = coll2D.OverlapCollider(filter2D, collBuffer);

        return collCount > 0;
    }

    bool TouchingThings()
    {

        if (!isActiveAndEnabled) return false;

        // Uses this object's own row of the layer collision matrix and ignores triggers.
        filter2D.SetLayerMask(Physics2D.GetLayerCollisionMask(gameObject.layer));
        filter2D.useTriggers = false;

        int collCount = coll2D.OverlapCollider(filter2D, collBuffer);

        return collCount > 0;
    }

    public void Show()
    {
        ShowInstant();
    }

    public void Hide()
    {
        HideInstant();
    }

    public void ShowInstant()
    {
        gameObject.SetActive(true);
        // Once shown again, the toast must go through the full prewarm delay before it burns.
        warming = false;
        warmTimer.Progress = 0f;
    }

    public void HideInstant()
    {
        gameObject.SetActive(false);
    }

    public void SetVisibility(bool visible)
    {
        // When this activates a hidden toast, OnEnable runs and calls Show, so warming is reset
        // this way too.
        gameObject.SetActive(visible);
    }

    public static void SetAllVisible(bool visible)
    {
        // Iterating awaken reaches hidden toasts too, and each change runs their OnEnable or
        // OnDisable.
        for(int i = 0; i < awaken.Count; i++)
        {

            awaken[i].SetVisibility(visible);
        }
    }

    public static void HideAll()
    {
        SetAllVisible(false);
    }

    public void Teleport(Vector3 pos, Quaternion rot)
    {
        // Only the transform is moved, so the rigidbody's velocity is left unchanged; listeners
        // are raised after the move.
        transform.position = pos;
        transform.rotation = rot;

        EventExt.Raise(OnTeleport);
    }

    public void AddTeleportCallback(UnityAction _action)
    {
        OnTeleport += _action;
    }

    public void RemoveTeleportCallback(UnityAction _action)
    {
        OnTeleport -= _action;
    }

    public void RaiseTeleportCallback()
    {
        // Notifies teleport listeners without moving the toast.
        EventExt.Raise(OnTeleport);
    }

    public void Scale(float scale)
    {

        // Uniform on all three axes: 0.5 gives (0.5, 0.5, 0.5).
        transform.localScale = Vector3.one * scale;
    }

    /// <summary>
    /// Stores the scale so toasts awoken later start at the same size.
    /// </summary>
    public static void ScaleAll(float scale)
    {
        CurrentDefaultScale = scale;

        for (int i = 0; i < awaken.Count; i++)
        {

            awaken[i].Scale(scale);
        }
    }
}

/*
 * Drives one toaster slot's push button from press to spring-back. Press starts the descent, and
 * Update advances a raw 0..1 value along pressCurve. Release sends the reached depth to the
 * release action, the ejector and the sound component, then lets the button rise. A second value,
 * bottomProgress, follows the press down at once but eases back up, and moves a separate bottom
 * visual. Smoke plays while the press is deep and the ejector holds an object. Start must run
 * SetBaseValues before any Press or Release, because it sets the speeds and links the ejector back
 * to this slot.
 */
using UnityEngine;
using UnityEngine.Events;




public class ToasterSlotButton : MonoBehaviour
{
	[Header("Press Settings")]
	public float pressDuration = 0.6f; // dure avant purcutement total
	public float upSpringDuration = 0.15f; // dure avant lobmation au loin maximum.
	protected bool isPressed = false;
	public float toastOnTopFactor = 0.4f;

	protected float rawProgress = 0.0f;
	protected float pressProgress = 0f; // permet de savoir la position atteint dans la presse.
	protected float progressOnRelease = 0f; // conserve la force au moment du relchement

	float pressSpeed = 0f;
	float lastProgress = 0f; // permet de ne pas utiliser la boucle lorsquil nya pas de changement doit le faire.
	

	public ToasterBase toaster;
    
	[Header("Positions")]
	public Side slotSide;
	[Tooltip("IRangedFeedback, (RangedVerticalPosition)")]
	public Component buttonPositioning; // IRangedFeedback, RangedVerticalPosition
    [Tooltip("IRangedFeedback")]
    public Component bottomPositioning;

    [Tooltip("ISlotReleaseAction")]
    public Component slotReleaseAction;
    public ISlotReleaseAction i_slotReleaseAction;

    public UnityAction<ToasterSlotButton> onPressSlot;
    [HideInInspector] public ToastMagnet MainMagnet;

    public float smokeRate = 10;


	float upSpringSpeed; // vitesse de raffrachissement aint lslot

	public Transform toastSpawnAnchor;
	Toast currentToast;

	[Header("Smoke")]
	public ParticlesTools smokeParticles;
	float currSmokeRate;

	public AnimationCurve pressCurve;


	[Header("Dependencies")]
	public ToasterSlotButtonEjector ejector;


	Transform buttonObj;
	public ToasterSlotSFX toasterSFX;
    float bottomProgress = 0f;
    float lastBottomProgress = 0f;

    /// <summary>
    /// Read by ToastBurner, which warms a toast when this value reaches 0.95.
    /// </summary>
    public bool IsPressed {  get { return isPressed; } }
	public float PressProgress { get { return pressProgress; } }
    public Transform ButtonObj { get { return buttonObj; } }

    void Start() 
	{

		SetBaseValues();

	}

	void OnEnable()
	{

		Match.OnNewPoint += ForceRelease;

	}

	void OnDisable()
	{

		Match.OnNewPoint -= ForceRelease;

	}

	public virtual void Update() 
	{

		// With pressDuration 0.6, pressSpeed is about 1.67 per second, so rawProgress goes from 0
		// to 1 in 0.6 seconds. The visible depth is one minus the curve at that point.
		if (isPressed && rawProgress < 1f) 
		{
            
            rawProgress += Time.deltaTime * pressSpeed;
            rawProgress = Mathf.Clamp01 (rawProgress);

			pressProgress = 1f - pressCurve.Evaluate (rawProgress);
			
		}

		if (!isPressed && pressProgress > 0f) 
		{
			// The drop rate scales with the release depth, so the return always takes
			// upSpringDuration: from 0.8 at speed 1/0.15, rawProgress falls by about 5.3 per
			// second and reaches 0 in 0.15 seconds.
			rawProgress -= Time.deltaTime * upSpringSpeed * progressOnRelease;
			rawProgress = Mathf.Clamp01 (rawProgress);

			pressProgress = rawProgress;
		}

		// Feedback runs only when the value changed, so an idle button makes no calls.
		if (lastProgress != pressProgress) 
		{
			SetButtonPosition (pressProgress);
			lastProgress = pressProgress;
		}

        // The bottom follows a deeper press immediately. On the way back it eases more slowly the
        // deeper it is. At 60 fps, with bottom 0.9 and press 0, one step gives 0.9 - 0.9/60 =
        // 0.885. Below 0.01 it snaps to zero.
        if(pressProgress > bottomProgress)
        {
            bottomProgress = pressProgress;

        }
        else if (bottomProgress > 0.8f)
        {
            bottomProgress = Mathf.Lerp(bottomProgress, pressProgress, Time.deltaTime);
        }
        else if (bottomProgress > 0.2f)
        {
            bottomProgress = Mathf.Lerp(bottomProgress, pressProgress, Time.deltaTime * 3f);
        }
        else if(bottomProgress > 0.01f)
        {
            bottomProgress = Mathf.Lerp(bottomProgress, pressProgress, Time.deltaTime * 6f);
        }
        else
        {
            bottomProgress = 0f;
        }

        if (lastBottomProgress != bottomProgress)
        {
            SetBottomPosition(bottomProgress);

            lastBottomProgress = bottomProgress;
        }

        if (ejector != null)
		{
			// Smoke runs while deep in the press with bread in the slot; the early return
			// keeps the next block from switching it off.
			if (isPressed && rawProgress > 0.8f && ejector.hasObject)
			{
				currSmokeRate = smokeRate;

				smokeParticles.SetRateOverTime(currSmokeRate);
                return;
			}

			// Sends a zero rate only once, when smoke was previously on.
			if (currSmokeRate > 0f) 
			{
				currSmokeRate = 0f;

				smokeParticles.SetRateOverTime (currSmokeRate);
			}
		}

	}

	void SetBaseValues()
	{

		if (ejector != null) 
		{
			// Gives the ejector its slot, which it needs to read the toaster's orientation and
			// velocity.
			ejector.slot = this;

		}

		float minValue = 0.001f;

        // The 0.001 floor keeps a zero duration from dividing by zero; the speed is then capped at
        // 1000 per second.
        pressSpeed = 1f / Mathf.Max(minValue, pressDuration);
		upSpringSpeed = 1f / Mathf.Max(minValue, upSpringDuration);

		if (slotReleaseAction != null) 
		{
			// A component that does not implement ISlotReleaseAction leaves this null. Release
			// calls it directly, so it must be set here or assigned from outside.
			i_slotReleaseAction = slotReleaseAction as ISlotReleaseAction;
		}

	}

	public void FillWithToast()
	{

		// hasObject reflects the ejector's most recent physics detection, so a spawn is skipped
		// while something is still found in the slot.
		if (ejector.hasObject == false) 
		{
			if(ToastPool.Current != null)
            ToastPool.Current.SpawnToast(ejector.transform.position, ejector.transform.rotation);
        }

	}

	public void SetButton(Transform _button, float _downPosY, float _upPosY)
	{

		buttonObj = _button;

		// Only a RangedVerticalPosition gets the new transform and range. Either way, both visuals
		// are then reset to the zero position.
		RangedVerticalPosition buttonPosFeedback = buttonPositioning as RangedVerticalPosition;


		if (buttonPosFeedback != null) 
		{
			buttonPosFeedback.transformToMove = _button;
			buttonPosFeedback.SetRange (_upPosY, _downPosY);
		}

		SetButtonPosition(0f);
        SetBottomPosition(0f);
	}

	public virtual void Press()
	{

		isPressed = true;
		// Each press restarts the descent from the top, even when the button is still springing
		// back.
		rawProgress = 0f;

		if (toasterSFX != null) 
		{
			toasterSFX.StartPressing ();
		}

		if (ejector != null) 
		{
			// Objects in the slot take on the toaster's velocity, so they move with it rather than
			// keep their own motion.
			ejector.BlockObjects ();
		}

		if (onPressSlot != null)
		{
			onPressSlot.Invoke(this);
		}

	}

	public virtual float Release()
	{

		isPressed = false;
		// Starting the rise from the visible depth avoids a jump, since pressProgress came from
		// the curve and not from rawProgress.
		rawProgress = pressProgress;

		progressOnRelease = pressProgress;


		// Squaring softens shallow presses before they reach the ejector and the sound: a release
		// at 0.8 passes on 0.64.
		float squaredProgressOnRelease = Mathf.Pow(progressOnRelease, 2);

		i_slotReleaseAction.OnSlotRelease(this, progressOnRelease);

		if (ejector != null) 
		{
			ejector.Eject (squaredProgressOnRelease);
		}

		if (toasterSFX != null) 
		{
			toasterSFX.Release (squaredProgressOnRelease);

		}

		return progressOnRelease;
	}

    /// <summary>
    /// Runs on Match.OnNewPoint and snaps the button to the top with no ejection or sound. The
    /// visuals follow on the next Update through the change check.
    /// </summary>
    public void ForceRelease()
    {
        isPressed = false;
        rawProgress = 0f;
        pressProgress = 0f;
    }

    /// <summary>
    /// Also clears progressOnRelease and moves the button right away, rather than waiting for
    /// Update.
    /// </summary>
    public void ResetProgress()
    {
        isPressed = false;
        rawProgress = 0f;
        pressProgress = 0f;
        progressOnRelease = 0f;
        SetButtonPosition(pressProgress);
    }

    void SetButtonPosition(float _progress)
	{

		if (buttonPositioning == null) {
			return;
		}

		IRangedFeedback buttonFeedback = buttonPositioning as IRangedFeedback;

		buttonFeedback.Feedback (_progress);

	}

    void SetBottomPosition(float _progress)
    {

        if (bottomPositioning == null)
        {
            return;
        }

        IRangedFeedback bottomFeedback = bottomPositioning as IRangedFeedback;

        bottomFeedback.Feedback(_progress);

    }

    public ToasterSlotButtonEjector GetEjector ()
	{

		return ejector;
	}



}

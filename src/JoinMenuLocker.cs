/*
 * Animates a join-menu locker door between closed and open. OpenDoor and CloseDoor only set flags.
 * Update then moves a shared 0..1 progress value each frame, and SetRotation maps it through the
 * curve onto the door's local Y rotation. Color refresh goes to the ToasterColorSet found on the
 * interior container in Awake.
 */
using UnityEngine;

public class JoinMenuLocker : MonoBehaviour
{
	public MeshRenderer locker;
	public MeshRenderer door;
	public MeshRenderer handle;
	public Transform toasterContainer;
	public Transform interiorContainer;

	private ToasterColorSet colorSet;

	public SquashAndStretch toasterSquash;

	[Header("Door Animation")]
	public MinMax yRotation;
	public AnimationCurve curve;
	public float openDuration;
	public float closeDuration;

	private float progress;
	private bool opening;
	private bool closing;
	/// <summary>
	/// Set as soon as OpenDoor or CloseDoor is called, before the animation finishes, so DoorOpened
	/// reports the requested state rather than the visual one.
	/// </summary>
	private bool doorOpened;
	public bool DoorOpened
	{
		get
		{
			return doorOpened;
		}
	}

	private void Awake()
	{
		colorSet = interiorContainer.GetComponent<ToasterColorSet>();
	}

	public void UpdateColor()
	{
		colorSet.GetRenderers();
		colorSet.UpdateColor();
	}

	/// <summary>
	/// With fromBegining false, progress is kept, so a door that is halfway closed swings back open
	/// from where it is instead of snapping shut first.
	/// </summary>
	public void OpenDoor(bool fromBegining)
	{
		if (fromBegining)
		{
			progress = 0f;
		}

		opening = true;
		closing = false;
		doorOpened = true;
	}

	public void CloseDoor()
	{
		closing = true;
		opening = false;
		doorOpened = false;
	}

	private void Update()
	{
		if (opening)
		{
			// Progress rises by deltaTime/openDuration; with openDuration 0.5 at 60 fps that is
			// about 0.033 per frame, about 30 frames in all. The check comes before the increment,
			// so one frame can evaluate slightly above 1 before the next frame snaps it to 1. A
			// duration of zero or less opens the door at once.
			if (progress < 1 && openDuration > 0)
			{
				progress += Time.deltaTime * (1f / openDuration);
			}
			else
			{
				progress = 1;
				opening  = false;
			}

			SetRotation();
		}
		else if (closing)
		{
			if (progress > 0 && closeDuration > 0)
			{
				progress -= Time.deltaTime * (1f / closeDuration);
			}
			else
			{
				progress = 0;
				closing  = false;
			}

			SetRotation();
		}
	}

	private void SetRotation()
	{
		float easedProgress = curve.Evaluate(progress);

		Vector3 eulAngles = door.transform.localRotation.eulerAngles;
		// Only Y is replaced; X and Z come from the current rotation. The eased value goes through
		// LerpUnclamped, so curve keys outside 0..1 are passed on as they are.
		eulAngles.y = yRotation.LerpUnclamped(easedProgress);
		door.transform.localRotation = Quaternion.Euler(eulAngles);
	}
}

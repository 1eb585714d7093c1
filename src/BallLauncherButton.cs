/*
 * Presents the hovering button that fires the ball when it is pushed in. On
 * Match.OnBallServiceInit it picks the side opposite the last team to score, or a random side when
 * no team has scored. It then places itself over that team's spawn points and shows, raising
 * OnShow for listeners. Show and Hide both disable the press mechanism, so it has to be turned on
 * through EnableButtonMechanism. Match.FireBall starts a timer that hides the button after
 * disappearTimer, while Update keeps the copter spinning and, when activateHover is set, bobs
 * mainParent up and down.
 */
using Rewired;
using UnityEngine;
using System.Collections;
using UnityEngine.Events;

public class BallLauncherButton : MonoBehaviour, IHideable, IHideableInstant {

	public GameObject mainParent;
	public GameObject[] activatedPart;
	public BallLauncherButtonCollider buttonCollider;
	public Animator animator;
	public GameObject repulserLeft;
	public GameObject repulserRight;

	public UnityAction OnShow;
	public UnityAction OnHide;

	Side currSide;

	/// <summary>
	/// True only while the collider's rigidbody is dynamic, its slider joint is enabled and a press
	/// is armed.
	/// </summary>
	public bool MechanismEnabled => buttonCollider.CanPress;

	bool hidden;
	public bool Hidden => hidden;

	[Header("Show/Hide")]
	public float disappearTimer = 0.5f;
	public float yPosition = 0.5f;

	[Header("Hover Position")]
	public bool activateHover;
	Vector2 currPosition = new Vector2(0f, 0f);
	public FrequencyAmplitude moveSetting;
	/// <summary>
	/// A one-second ping-pong tween. Show replaces its duration with moveSetting.frequency and
	/// restarts it.
	/// </summary>
	TweenProgress posTween = new TweenProgress(1f, ProgressDirection.Up, ProgressPlayMode.PingPong);

	[Header("Tween Copter")]
	public Transform copter;
	public float copterSpeed;
	private float tweenCopter;
	private float currRot;
	private Vector3 currRotVector;

	private void OnEnable() {
		Match.FireBall += FireBall;
		Match.OnBallServiceInit += ChooseSideAndAppear;
		// Hides instantly every time the object is enabled, so the button stays invisible until a
		// serve begins.
		HideInstant();
	}

	private void OnDisable() {
		Match.FireBall -= FireBall;
		Match.OnBallServiceInit -= ChooseSideAndAppear;
	}

	private void Update() {
		UpdateTweenCopter();
		UpdateTweenPos();
	}

	public void FireBall() {
		// The coroutine is not tracked, so each FireBall starts its own delayed Hide. Show, Hide
		// and the instant variants cancel pending ones through StopAllCoroutines.
		StartCoroutine(DisappearTimer());
	}

	public void DisableButtonMechanism() {
		buttonCollider.DisablePress();
	}

	public void EnableButtonMechanism() {
		buttonCollider.EnablePress();
	}

	public void SetAllPartsActive(bool state) {
		for (int i = 0; i < activatedPart.Length; i++) {
			activatedPart[i].SetActive(state);
		}
	}

	public void ChooseSideAndAppear() {
		currSide = GetNextSide();
		Show();
	}

	public void ShowInstant() {
		hidden = false;
		StopAllCoroutines();
		SetAppearPosition();
		mainParent.SetActive(true);
		animator.enabled = true;
		animator.SetBool("displayed", true);
		animator.SetTrigger("showInstant");
	}

	public void HideInstant() {
		hidden = true;
		StopAllCoroutines();
		animator.enabled = true;
		animator.SetBool("displayed", false);
		animator.SetTrigger("hideInstant");
	}

	public void Show() {
		StopAllCoroutines();
		hidden = false;
		// Reads currSide, so ChooseSideAndAppear must set it first; calling Show directly reuses
		// the previous side.
		SetAppearPosition();
		DisableButtonMechanism();
		mainParent.SetActive(true);
		TriggerRepulsor(currSide);
		animator.enabled = true;
		animator.SetBool("displayed", true);
		posTween.SetDuration(moveSetting.frequency);
		posTween.RestartTween();
		EventExt.Raise(OnShow);
	}

	public void Hide() {
		hidden = true;
		StopAllCoroutines();
		DisableButtonMechanism();
		animator.enabled = true;
		animator.SetBool("displayed", false);
		EventExt.Raise(OnHide);
	}

	void SetAppearPosition() {
		// The default X of 8.12 stays in place when the team has no toasters.
		Vector3 finalPos = new Vector3(8.12f, yPosition, 0f);
		var currTeam = currSide.SideToTeam();
		var currTeamSpawnPoints = Map.Current.spawnPoints.GetTeamSpawnPoints(currTeam);
		var teamToasters = Toaster.GetToastersInTeam(currTeam);
		// With one toaster the button centres between the first two spawn points (x -6 and -2 give
		// -4), which needs at least two spawn points. With more toasters it takes the X of a
		// random spawn point.
		if(teamToasters.Count == 1) {
			finalPos.x = Mathf.Lerp(currTeamSpawnPoints[0].point.position.x, currTeamSpawnPoints[1].point.position.x, 0.5f);
		} else if (teamToasters.Count >= 1) {
			var spawnChoice = Random.Range(0, currTeamSpawnPoints.Length);
			finalPos.x = currTeamSpawnPoints[spawnChoice].point.position.x;
		} 
		transform.position = finalPos;
	}

	void TriggerRepulsor(Side _side) {
		(_side == Side.Left ? repulserLeft : repulserRight).SetActive(true);
	}

	Side GetNextSide() {
		if (Match.LastTeamToScore == PlayerTeam.None) {
			// When no team has scored yet, 0 or 1 is cast to Side at random.
			return (Side)RandomExt.ZeroOne();
		} else {
			return (Match.LastTeamToScore == PlayerTeam.LeftTeam ? Side.Right : Side.Left);
		}
	}

	IEnumerator DisappearTimer() {
		yield return new WaitForSeconds(disappearTimer);
		Hide();
	}

	void UpdateTweenCopter() {
		// tweenCopter counts whole turns, so copterSpeed is in revolutions per second. For
		// example, speed 2 over half a second adds one turn, which is 360 degrees.
		tweenCopter += Time.deltaTime * copterSpeed;
		currRot = (tweenCopter) * 360f;
		currRotVector = copter.localRotation.eulerAngles;
		currRotVector.y = currRot; 
		copter.localRotation = Quaternion.Euler(currRotVector);
    }
    
    void UpdateTweenPos() { 
		if(activateHover) {
			posTween.UpdateTween();
			// Eased progress 0..1 is mapped to -1..1 and scaled by amplitude, so with amplitude
			// 0.3 the height runs from -0.3 to 0.3. Converting the Vector2 sets local X and Z to
			// 0.
			currPosition.y = moveSetting.amplitude * (posTween.WithEasing(TweenEasing.Sin) * 2f - 1f);
			mainParent.transform.localPosition = currPosition;
		}
	}
}

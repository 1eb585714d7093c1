/*
 * Drives the pre-match intro timeline and blocks pausing and controls while it is shown. PlayIntro
 * shows and plays it; the match starts (replay saving restarted, ball service initialised) at 15.5
 * seconds, on any player's skip press, or when the intro ends at 18 seconds. FinishIntro starts
 * the match if needed, then hides the intro with a fade.
 */
using UnityEngine;

public class MatchIntro : MonoBehaviour, IPauseBlocker {

	public static MatchIntro Current;
	public UnityEngine.Playables.PlayableDirector intro;
	bool finished;
	bool matchStarted;

	public FadeLight[] lightsFader;
	public UnityEngine.Audio.AudioMixerSnapshot introSnapshot;
	public UnityEngine.Audio.AudioMixerSnapshot defaultSnapshot;

	public GameObject introTV;

	public GameObject[] disabledOnEnd;

	public static bool BlockControls {
		get {
			if(Current == null)
				return false;
			return Current.blockControls;
		}
	}
	bool blockControls;

	#region IPauseBlocker implementation
	public bool PauseBlocked { get; set; }
	#endregion

	void Awake()
	{
		Current = this;
		PauseBlocked = false;
		// Children are activated in Awake, before Start hides the whole intro instantly.
		for(int i=0; i<transform.childCount; i++)
		{
			transform.GetChild(i).gameObject.SetActive(true);
		}
		PauseManager.AddPauseBlocker(this);
	}

	void Start()
	{
		SetIntroVisible(false, true);
	}

	void OnDestroy()
	{
		PauseManager.RemovePauseBlocker(this);
	}

	public void PlayIntro()
	{
		SetIntroVisible(true, true);
		intro.Play();
	}

	void SetIntroVisible(bool visible, bool instant)
	{
		introTV.SetActive(visible);
		// Hiding also deactivates this object, which stops Update until PlayIntro shows it again.
		gameObject.SetActive(visible);
		blockControls = visible;
		foreach(FadeLight f in lightsFader)
		{
			f.Fade(visible, instant);
		}
		foreach(GameObject go in disabledOnEnd)
		{
			go.SetActive(visible);
		}
		if(visible)
		{
			introSnapshot.TransitionTo(0f);
		}
		else
		{
			defaultSnapshot.TransitionTo(instant? 0 : 1);
		}
		PauseBlocked = visible;
	}

	public void FinishIntro()
	{
		finished = true;
		if(!matchStarted)
			StartMatch();
		SetIntroVisible(false, false);
	}

	public void StartMatch()
	{
		ReplayMaster.StopSave();
		ReplayMaster.StartSave();
		Match.InitBallService();
		matchStarted = true;
	}

	public void SkipIntro()
	{
		StartMatch();
		defaultSnapshot.TransitionTo(0.1f);
		FinishIntro();
	}

	void Update()
	{
		if(finished)
			return;
		// At 18 seconds the intro ends; the finished flag keeps this from running twice.
		if(intro.state == UnityEngine.Playables.PlayState.Playing && intro.time >= 18d && !finished)
		{
			FinishIntro();
		}
		if(matchStarted)
		{
			return;
		}
		// Skip presses are read only before the match starts and only while not paused; the first
		// pressing player triggers the skip.
		for(int i=0; i<Rewired.ReInput.players.playerCount; i++)
		{
			if(Rewired.ReInput.players.GetPlayer(i).GetButtonDown(MyInputs.SkipReplay) && !PauseManager.Paused)
			{
				SkipIntro();
				break;
			}
		}
		if(intro.state == UnityEngine.Playables.PlayState.Playing && intro.time >= 15.5d && !matchStarted)
		{
			StartMatch();
		}
	}
}

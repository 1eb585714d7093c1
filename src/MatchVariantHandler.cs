/*
 * Scene singleton that picks variants through a probability brain and starts them, and exposes
 * static switches for the default ball, launcher button and launcher tube that variants toggle.
 * Awake makes this instance Current, registers a new match with the brain and hooks
 * brain.InitBrain to Match.OnLevelLoaded, and OnDestroy unhooks it.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class MatchVariantHandler : MonoBehaviour
{
	public static MatchVariantHandler Current { get; protected set; }

	[Header("Probability Brain")]
	public Variants.ProbaBrain brain;

	[Header("Default Options")]
	public GameObject defaultLauncherTube;
	public GameObject defaultLauncherButton;
	public Ball defaultBall;
	public GameObject defaultCamera;
	public static int NextPossibleVariants = 7;

	private void Awake()
	{
		Current = this;
		brain.RegisterNewMatch();
		Match.OnLevelLoaded += brain.InitBrain;
	}

	private void OnDestroy()
	{
		Match.OnLevelLoaded -= brain.InitBrain;
	}

	/// <summary>
	/// Disabling the handler stops whichever variant is running.
	/// </summary>
	private void OnDisable()
	{
		StopCurrentVariant();
	}

	/// <summary>
	/// Does nothing if no handler has woken; otherwise the brain picks the variant and it is
	/// started directly.
	/// </summary>
	public static void PlayNextVariant()
	{
		Current?.ChooseVariantAndPlay();
	}

	public static void StopCurrentVariant()
	{
		MatchVariant.Current?.StopVariant();
	}

	private void ChooseVariantAndPlay()
	{
		PlayVariant(ChooseVariant());
	}

	private MatchVariant ChooseVariant()
	{
		return brain.GetNextVariant();
	}

	public void PlayVariant(MatchVariant v)
	{
		v.StartVariant();
	}

	public static void SetActiveDefaultLauncherTube(bool active)
	{
		if (Current == null) return;
		if (Current.defaultLauncherTube != null)
		{
			Current.defaultLauncherTube.SetActive(active);
		}
	}

	public static void SetActiveDefaultLauncherButton(bool active)
	{
		if (Current == null) return;
		if (Current.defaultLauncherButton != null)
		{
			Current.defaultLauncherButton.SetActive(active);
		}
	}

	public static void SetActiveDefaultBall(bool active)
	{
		if (Current == null) return;
		if (Current.defaultBall != null)
		{
			Current.defaultBall.gameObject.SetActive(active);
		}
	}
}

/*
 * Holds global match state (the two team scores, whether goals count, and point timing) and drives
 * a match through static events. A goal records the scorer, increments its score and disables
 * goals. After the replay, CheckScores either raises Win for a team that reached five or starts a
 * new point. A new point resets saved states, plays the next variant and raises OnNewPoint.
 */
using UnityEngine;
using UnityEngine.Events;

public static partial class Match
{
  public static bool GoalsActive = true;
  public static bool IntroActivated = true;

  public static int ScoreBurners = 0;
  public static int ScoreDefrosters = 0;
  public static PlayerTeam LastTeamToScore = PlayerTeam.None;
  /// <summary>
  /// Counts goals scored so far, e.g. a 2–1 score gives 3.
  /// </summary>
  public static int CurrentPoint => ScoreBurners + ScoreDefrosters;
  public static float PointTimer => Time.time - PointStartTime;
  public static float MatchTimer => Time.timeSinceLevelLoad;

  /// <summary>
  /// Set from Time.time on each OnNewPoint, so PointTimer gives seconds since the current point
  /// began.
  /// </summary>
  public static float PointStartTime = 0;

  public const int ScoreToWin = 5;


  public static UnityAction OnLevelLoaded;
  public static UnityAction AfterFirstPointLoaded;
  public static UnityAction OnNewPoint;
  public static UnityAction OnBallServiceInit;
  public static UnityAction FireBall;
  public static UnityAction<PlayerTeam> Goal;
  public static UnityAction AfterReplay;
  public static UnityAction<PlayerTeam> Win;

  /// <summary>
  /// Runs once before Match is first used and wires the goal, replay, new-point and win handlers;
  /// Win shows the end menu, which stops the current variant.
  /// </summary>
  static Match()
  {
    Goal += OnGoal;
    AfterReplay += CheckScores;
    OnNewPoint += RecordPointStartTime;
    ReplayMaster.OnReplayStart += OnReplayStart;
    Map.DisplayEndMenu += MatchVariantHandler.StopCurrentVariant;
    Win += team => Map.DisplayEndMenu.Raise();
    DG.Tweening.DOTween.Init();
  }

  public static void AfterLevelLoad()
  {
    // Scores are cleared before OnLevelLoaded is raised, so its listeners see 0–0.
    ScoreBurners = ScoreDefrosters = 0;
    LastTeamToScore = PlayerTeam.None;
    OnLevelLoaded.Raise();
    // States are saved before the first point because StartNewPoint restores them through
    // ResetStates.
    Reseter.SaveStates.Invoke();
    // Ball service is skipped here when an intro will play.
    StartNewPoint(!CanPlayIntro);
    Ball.HideAll();
    if (CanPlayIntro) MatchIntro.Current.PlayIntro();
    AfterFirstPointLoaded.Raise();
  }

  public static void StartNewPoint()
  {
    StartNewPoint(true);
  }

  public static void StartNewPoint(bool initService)
  {
    MatchVariantHandler.StopCurrentVariant();
    Reseter.ResetStates.Raise();
    GoalsActive = true;
    MatchVariantHandler.PlayNextVariant();
    OnNewPoint.Raise();
    if (initService)
      InitBallService();
  }

  public static void CheckScores()
  {
    // Burners map to LeftTeam, and they are checked first, so the left team wins if both teams
    // reached 5.
    if (ScoreBurners >= ScoreToWin)
    {
      Win.Raise(PlayerTeam.LeftTeam);
      return;
    }

    if (ScoreDefrosters >= ScoreToWin)
    {
      Win.Raise(PlayerTeam.RightTeam);
      return;
    }

    StartNewPoint();
  }

  private static void OnGoal(PlayerTeam team)
  {
    LastTeamToScore = team;
    IncrementScore(team);
    // Blocks further goals until StartNewPoint sets this back to true.
    GoalsActive = false;
  }

  public static void OnReplayStart()
  {
    MatchVariantHandler.StopCurrentVariant();
    Ball.HideAll();
    Toast.HideAll();
  }

  public static void RecordPointStartTime()
  {
    PointStartTime = Time.time;
  }

  public static int GetScore(PlayerTeam team)
  {
    if (team == PlayerTeam.LeftTeam)
      return ScoreBurners;

    // PlayerTeam.None or any other value yields 0.
    return team == PlayerTeam.RightTeam
      ? ScoreDefrosters
      : 0;
  }

  /// <summary>
  /// Teams other than left or right leave both scores unchanged.
  /// </summary>
  public static void SetScore(PlayerTeam team, int score)
  {
    if (team == PlayerTeam.LeftTeam)
      ScoreBurners = score;
    if (team == PlayerTeam.RightTeam)
      ScoreDefrosters = score;
  }

  public static void IncrementScore(PlayerTeam team)
  {
    if (team == PlayerTeam.LeftTeam)
      ScoreBurners++;
    if (team == PlayerTeam.RightTeam)
      ScoreDefrosters++;
  }

  private static bool CanPlayIntro => IntroActivated && MatchIntro.Current != null;
}

/// <summary>
/// The serve: the launcher or the serve button appears once the current variant's serve delay
/// has passed.
/// </summary>
public static partial class Match
{
  public static void InitBallService()
  {
    // The variant's timer is a coroutine of its own, so stopping the variant also drops the serve.
    if (MatchVariant.Current != null)
      MatchVariant.Current.LaunchServeTimer(() => OnBallServiceInit.Raise());
    else
      OnBallServiceInit.Raise();
  }
}

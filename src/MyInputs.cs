/// <summary>
/// Integer action ids passed to Rewired calls across the game. Some values are shared: MenuStart
/// and SkipReplay are both 9, and SlowMotionReplay and Action are both 2.
/// </summary>
public static class MyInputs
{
    public static int MenuSubmit = 4;
    public static int MenuStart = 9;
    public static int MenuCancel = 5;
    public static int MenuPause = 10;
    public static int MenuJoin = 3;
    public static int MenuNavX = 6;
    public static int MenuNavY = 7;

    public static int SkipReplay = 9;
    public static int SlowMotionReplay = 2;

    public static int Left = 0;
    public static int Right = 1;
    public static int Action = 2;
}

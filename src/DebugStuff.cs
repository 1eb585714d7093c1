/*
 * Draws a plus-shaped debug cross from two lines. The shorter overloads default to green, size 1
 * and no depth test, and set the duration to Time.deltaTime so the cross lasts about one frame.
 */
using UnityEngine;

public static class DebugStuff
{
    public static void DrawCross(Vector2 pos)
    {
        DrawCross(pos, Color.green, 1f, false, Time.deltaTime);
    }

    public static void DrawCross(Vector2 pos, Color color)
    {
        DrawCross(pos, color, 1f, false, Time.deltaTime);
    }

    public static void DrawCross(Vector2 pos, Color color, float _size)
    {
        DrawCross(pos, color, _size, false, Time.deltaTime);
    }

    public static void DrawCross(Vector2 pos, Color color, float crossSize, bool zTest, float time)
    {
        // Each arm reaches half of crossSize from pos, so size 1 spans 0.5 on either side.
        Vector2 lineLeft = new Vector2(pos.x - (crossSize * 0.5f), pos.y);
        Vector2 lineRight = new Vector2(pos.x + (crossSize * 0.5f), pos.y);
        Vector2 lineTop = new Vector2(pos.x, pos.y + (crossSize * 0.5f));
        Vector2 lineBottom = new Vector2(pos.x, pos.y - (crossSize * 0.5f));

        Debug.DrawLine(lineLeft, lineRight, color, time, zTest);
        Debug.DrawLine(lineTop, lineBottom, color, time, zTest);

    }

}

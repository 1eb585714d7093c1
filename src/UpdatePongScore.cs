/*
 * Shows this team's score as a sprite from fontImages, indexed by Match.GetScore(team). It
 * refreshes on every Match.Goal, whichever team scored.
 */
using UnityEngine;

public class UpdatePongScore : MonoBehaviour
{
    public PlayerTeam team;
    public SpriteRenderer spriteRenderer;
    public Sprite[] fontImages;

    private void OnEnable()
    {
        Match.Goal += OnGoal;
    }

    private void OnDisable()
    {
        Match.Goal -= OnGoal;
    }

    public void OnGoal(PlayerTeam team)
    {
        UpdateScore();
    }

    public void UpdateScore()
    {
        spriteRenderer.sprite = fontImages[Match.GetScore(team)];
    }
}

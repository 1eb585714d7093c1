/*
 * Plays a clip from one of four AudioClipSets through a single AudioSource. The goal, toast and
 * wall sounds respond to the PongBall's events while this component is enabled, and PongBall's
 * serve animation calls the serve sound directly.
 */
using UnityEngine;

public class PongBallSFX : MonoBehaviour
{
    public AudioSource source;
    public AudioClipSet goal;
    public AudioClipSet toastCollide;
    public AudioClipSet wallCollide;
    public AudioClipSet serveAnim;
    public PongBall pongBall;

    private void OnEnable()
    {
        // These subscriptions follow enable and disable, so a disabled component plays no event
        // sounds.
        pongBall.OnGoal += PlayGoalSound;
        pongBall.OnToastCollide += PlayToastCollideSound;
        pongBall.OnWallCollide += PlayWallCollideSound;
    }

    private void OnDisable()
    {
        pongBall.OnGoal -= PlayGoalSound;
        pongBall.OnToastCollide -= PlayToastCollideSound;
        pongBall.OnWallCollide -= PlayWallCollideSound;
    }

    public void PlayGoalSound()
    {
        source.PlayOneShotFromSet(goal);
    }
    public void PlayToastCollideSound()
    {
        source.PlayOneShotFromSet(toastCollide);
    }
    public void PlayWallCollideSound()
    {
        source.PlayOneShotFromSet(wallCollide);
    }
    public void PlayServeAnimationSound()
    {
        source.PlayOneShotFromSet(serveAnim);
    }
}

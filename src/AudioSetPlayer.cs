/*
 * Plays a clip from clipSet on source, either when called directly or as an IFeedback response.
 */
using UnityEngine;

public class AudioSetPlayer : MonoBehaviour, IFeedback
{
    public AudioClipSet clipSet;
    public AudioSource source;

    public void Play()
    {
        source.PlayFromSet(clipSet, true, true);
    }

    public void Feedback() => Play();
}

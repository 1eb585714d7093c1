/*
 * Asset holding optional sound sets for join-menu events; every caller checks its set for null, so
 * any of them may be left empty.
 */
using UnityEngine;
[CreateAssetMenu(fileName = "JoinMenuAudioProfile", menuName = "Scriptable Assets/Join Menu/AudioProfile", order = 0)]
public class JoinMenuAudioProfile : ScriptableObject {
    public AudioClipSet firstDoorOpen;
    public AudioClipSet doorOpen;
    public AudioClipSet doorClose;
    public AudioClipSet join;
    public AudioClipSet ready;
    public AudioClipSet cancelReady;
    public AudioClipSet continueAppear;
    public AudioClipSet continuePress;
}

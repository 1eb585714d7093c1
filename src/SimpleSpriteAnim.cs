/*
 * Plays a frame-by-frame animation by swapping the SpriteRenderer's sprite on a timer. PlayAnim
 * shows frame 1 and starts NextFrame, which shows one sprite every 1/fps seconds and then
 * reschedules itself. Once it has passed the last sprite it calls StopAnim, and with `loop` set,
 * LoopWithTime waits timeBetweenLoops and plays again. Enabling with startOnLaunch starts play
 * after timeBeforeStart. Disabling cancels every pending step. The first stop after each enable
 * fires onFirstStop and can then destroy or deactivate the object.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.Events;
public class SimpleSpriteAnim : MonoBehaviour
{
    [Header("Frames par secondes")]
    [Range(0.1f, 60f)]
    public float fps = 12f;
    [Header("Glisser tous les sprites ici")]
    public Sprite[] lesSprites;
    private SpriteRenderer leSpriteRenderer;
    private bool playing;
    private bool firstStop = true;
    private int currentSprite;
    public bool startOnLaunch;
    public float timeBeforeStart;
    public bool loop;
    public float timeBetweenLoops;
    public bool pauseOnLastFrame;
    public bool autoDestroyAfterPlay;
    public bool disableAfterPlay;
    public bool alwaysPlay;
    private int maxSprite;
    public UnityEvent onStart;
    public UnityEvent onFirstStop;
    private void Start()
    {
        if (this.gameObject.GetComponent<SpriteRenderer>())
        {
            this.leSpriteRenderer = this.gameObject.GetComponent<SpriteRenderer>();
            // Frame 0 is the resting frame, so lesSprites needs at least one entry here.
            this.leSpriteRenderer.sprite = this.lesSprites[0];
        }
        else
        {
            UnityEngine.Debug.Log("Il faut ajouter un Sprite Renderer sur l'objet, ducon ! (Add Component > Sprite Renderer)");
        }

        // The last index is kept for StopAnim's pause-on-last-frame case.
        this.maxSprite = this.lesSprites.Length - 1;
    }

    private void OnEnable()
    {
        if (this.startOnLaunch)
        {
            this.StartCoroutine("StartTimerBeforeAnim");
        }

        // onFirstStop and the destroy or disable options therefore run once per enable.
        this.firstStop = true;
    }

    private void OnDisable()
    {
        // This cancels the start delay, the frame chain and the loop wait. After re-enabling, play
        // resumes only through startOnLaunch or PlayAnim.
        this.StopAllCoroutines();
    }

    public void StopAnim()
    {
        if (this.pauseOnLastFrame)
        {
            this.leSpriteRenderer.sprite = this.lesSprites[this.maxSprite];
            this.currentSprite = this.maxSprite;
        }
        else
        {
            this.leSpriteRenderer.sprite = this.lesSprites[0];
            this.currentSprite = 0;
        }

        this.playing = false;
        // Later stops, such as each pass of a loop, only reset the frame.
        if (this.firstStop)
        {
            this.onFirstStop.Invoke();
            this.firstStop = false;
            if (this.autoDestroyAfterPlay)
            {
                UnityEngine.Object.Destroy(this.gameObject);
            }
            else
            {
                if (this.disableAfterPlay)
                {
                    this.gameObject.SetActive(false);
                }
            }
        }
    }

    public void PlayAnim()
    {
        if (this.gameObject.GetComponent<SpriteRenderer>())
        {
            this.leSpriteRenderer = this.gameObject.GetComponent<SpriteRenderer>();
            this.leSpriteRenderer.sprite = this.lesSprites[0];
        }

        // Play starts at index 1 because index 0 is the rest frame, so at least two sprites are
        // needed.
        this.leSpriteRenderer.sprite = this.lesSprites[1];
        this.currentSprite = 1;
        this.playing = true;
        this.StartCoroutine("NextFrame");
        this.onStart.Invoke();
    }

    private IEnumerator StartTimerBeforeAnim()
    {
        yield return new UnityEngine.WaitForSeconds(timeBeforeStart);
        this.PlayAnim();
    }

    private IEnumerator NextFrame()
    {
        // Trace with 3 sprites: PlayAnim sets 1, so index 1 is shown, then index 2, each for 1/fps
        // seconds. When currentSprite reaches 3, the check fails and StopAnim runs.
        if (this.currentSprite < this.lesSprites.Length)
        {
            this.currentSprite = this.currentSprite + 1;
            this.leSpriteRenderer.sprite = this.lesSprites[this.currentSprite - 1];
            yield return new UnityEngine.WaitForSeconds(1f / this.fps);
            // The next step is scheduled only while the object is active, because inactive objects
            // cannot run coroutines.
            if (this.transform.gameObject.activeInHierarchy)
            {
                this.StartCoroutine("NextFrame");
            }
        }
        else
        {
            this.StopAnim();
            if (this.loop && this.transform.gameObject.activeInHierarchy)
            {
                this.StartCoroutine("LoopWithTime");
            }
        }
    }

    private IEnumerator LoopWithTime()
    {
        yield return new UnityEngine.WaitForSeconds(timeBetweenLoops);
        this.PlayAnim();
    }

    public bool IsItPlaying()
    {
        return playing;
    }
}

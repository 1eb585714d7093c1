/*
 * Moves a row of ground parts in waves that sweep across it. Match.FireBall starts a pause, a
 * pause ends in a wave, and a wave that leaves the extent starts another pause, so the cycle runs
 * until StopAllProcesses or disable. Each frame Update advances the pause or wave, then places
 * every part from progress. Next, DoSound runs and records the positions that ApplyPartPosition
 * will treat as the previous frame's.
 */
using UnityEngine;

public class TerrainWave : MonoBehaviour
{
    public Rigidbody2D[] parts;

    [Header("Waves")]
    public MinMax xSize = new MinMax(7,9);
    public MinMax ySize = new MinMax(2,5);
    public MinMax waveSpeed = new MinMax(2,4);

    [Header("Pauses")]
    public MinMax pauseDuration = new MinMax(1.5f,5);

    [HideInNormalInspector]
    public float progress = 0;
    [HideInNormalInspector] 
    public Vector2 currSize = new Vector2(8,3.5f);
    private float currPauseDuration = 3, currSpeed = 3;
    private float pauseProgress = 0;
    private int direction = 1;
    private float groundPosition;
    private MinMax progressExtent;

    private bool pausing = false, waving = false;
    private int waveCount;
    
    private Vector2[] lastPositions;

    public AudioSource audioSource;
    public AudioClipSet flick;

    void OnEnable()
    {
        Match.FireBall += StartPause;
        direction = RandomExt.Sign();
        // Progress is parked far outside the row, and nothing moves until the first FireBall.
        progress = direction > 0 ? -999 : 999;
        waveCount = 0;
    }
    
    void OnDisable()
    {
        Match.FireBall -= StartPause;
    }
    
    private void Awake()
    {
        // The ground height comes from the second part, so parts needs at least two entries.
        groundPosition = parts[1].position.y;
        lastPositions = new Vector2[parts.Length];
        for (int i = 0; i < lastPositions.Length; i++)
        {
            lastPositions[i] = parts[i].position;
        }
    }

    void Update()
    {
        if(pausing)
            DoPause();
        if(waving)
            DoWave();

        for (int i = 0; i < parts.Length; i++)
        {
            ApplyPartPosition(parts[i], i);
        }
        
        DoSound();
    }

    public void StopAllProcesses()
    {
        pausing = false;
        waving = false;
        progress = -999;
    }
    
    public void StartWave()
    {
        pausing = false;
        waving = true;

        currSize.x = xSize.Lerp(Random.value);
        float t = Random.value;
        // The first wave uses t = 0.1; height takes t and speed takes 1 - t, so the two sit at
        // opposite ends of their ranges.
        if (waveCount == 0) t = 0.1f;
        currSize.y = ySize.Lerp(t);
        currSpeed = waveSpeed.Lerp(1-t);
        SetupHorizontalExtent(currSize.x);
        
        // Direction flips on every wave, so waves alternate sides and the first wave runs opposite
        // to the random sign chosen in OnEnable.
        direction *= -1;
        progress = direction > 0 ? progressExtent.min : progressExtent.max;
        
        waveCount++;
    }

    public void StartPause()
    {
        pausing = true;
        waving = false;

        currPauseDuration = pauseDuration.Lerp(Random.value);
        pauseProgress = 0;
    }

    void DoWave()
    {
        progress += Time.deltaTime * currSpeed * direction;
        
        // Stays true only while progress has not passed the far end for the current direction.
        waving = progress < progressExtent.max && direction > 0;
        waving |= progress > progressExtent.min && direction < 0;

        if (!waving)
        {
            StartPause();
        }
    }

    void DoPause()
    {
        pauseProgress += Time.deltaTime;
        pausing = pauseProgress < currPauseDuration;
        if (!pausing)
        {
            StartWave();
        }
    }

    private void DoSound()
    {
        for (int i = 0; i < lastPositions.Length;  i++)
        {
            // A flick clip plays each time a part crosses upward through 0.1 above the ground.
            if (lastPositions[i].y <= groundPosition + 0.1f && parts[i].position.y > groundPosition + 0.1f)
            {
                audioSource.PlayOneShotFromSet(flick);
            }
            lastPositions[i] = parts[i].position;
        }

        var pos = audioSource.transform.localPosition;
        pos.x = progress;
        audioSource.transform.localPosition = pos;
    }

    private void ApplyPartPosition(Rigidbody2D part, int index)
    {
        Vector2 pos = part.position;
        if (waving || pausing)
        {
            //First represents the wave going from right to left
            //Wave is related to the outer points of the graph, while the inner ones form a straight line to the ground
            if (pos.x <= progress)
            {
                // The value peaks at 1 at progress and falls to 0 at currSize.x away on either
                // side: with a size of 8 and progress 2, a part at x 0 gets 0.75 and one at x 6
                // gets 0.5.
                pos.y = (pos.x - progress + currSize.x) / currSize.x;
            }
            //Second represents the wave going from left to right (with negative size)
            else
            {
                pos.y = ((pos.x - progress - currSize.x) / currSize.x) * -1;
            }
            
            //Convert a continuous linear value from [0; 1] to [0; 1 - 0 - 1] 
            //e.g. as if it was a sin function, resulting in a wave form
            pos.y = Mathf.Clamp01(pos.y);
            pos.y = (Mathf.Sin((pos.y + MathExt.PI_HALF) * Mathf.PI) * 0.5f) + 0.5f;
            
            //Handle specific extremes
            if (index == 0 || index == parts.Length - 1)
                pos.y *= 0.25f;
            else if (index == 1 || index == parts.Length - 2)
                pos.y *= 0.75f;
            //Clamp to ground if it's just too low
            if (pos.y < 0.05) pos.y = 0;
            
            pos.y = Mathf.Clamp01(pos.y);
            pos.y = groundPosition + pos.y * currSize.y;
            
            part.position = pos;
            // Velocity is set to the displacement since the previous frame and is not divided by
            // frame time.
            part.velocity = pos - lastPositions[index];
        }
        else
        {
            pos.y = groundPosition ;
            part.position = pos;
            part.velocity = Vector2.zero;
        }
    }

    private void SetupHorizontalExtent(float waveSize)
    {
        progressExtent.min = parts[0].transform.localPosition.x - waveSize - 0.1f;
        // The extent reaches one wave width plus 0.1 beyond the end parts, so a wave enters and
        // leaves fully off the row: end parts at -10 and 10 with a width of 8 give -18.1 to 18.1.
        progressExtent.max = parts[parts.Length - 1].transform.localPosition.x + waveSize + 0.1f;
    }
}

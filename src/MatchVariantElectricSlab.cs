/*
 * After each ball fire, a prop slides back and forth along a horizontal rail. At random intervals
 * it stops and charges one randomly chosen slab: the slab and prop lights blink three times over
 * 2.5 s, then an arc is drawn from the anchor to the slab for arcDuration. While the arc is
 * active, a raycast from the anchor toward the slab records each new object it hits on layers 9,
 * 11 or 12. FixedUpdate then pins each recorded rigidbody to the position it had when hit, and
 * toasts are fully burned. When the arc ends, the pins are released and the rail travel resumes.
 */
using System.Collections;
using UnityEngine;

public class MatchVariantElectricSlab : MatchVariant
{
    public MeshRenderer prop;
    public Material on;
    public Material off;
    public MeshRenderer[] slabs;
    public ParticleSystem spark;
    public LineRenderer electricArc;
    public float railRange = 6.5f;
    /// <summary>
    /// The tween ping-pongs, and StartVariant sets its progress to 0.5 so the prop starts at the
    /// middle of the rail.
    /// </summary>
    private TweenProgress tween = new TweenProgress(1f, ProgressDirection.Up, ProgressPlayMode.PingPong);
    private Vector2 railA;
    private Vector2 railB;
    public float railTimeTravel;
    public float arcDuration;
    public MinMax randomWaitTime;


    private float timer;
    private float currentTimerDuration;
    private int rdSlab = 0;


    public Transform ancorStartPos;

    private bool punish = false;

    private System.Collections.Generic.List<GameObject> alreadyTouch;
    private System.Collections.Generic.List<Vector2> positionsWhenTouch;

    public override void StartVariant()
    {
        base.StartVariant();

        alreadyTouch = new System.Collections.Generic.List<GameObject>();
        positionsWhenTouch = new System.Collections.Generic.List<Vector2>();
        punish = false;

        currentTimerDuration = randomWaitTime.GetRandomValue();
        // The rail endpoints sit at plus and minus railRange on x, at the prop's height. The
        // default of 6.5 gives a span from -6.5 to 6.5.
        railA = new Vector2(-railRange, prop.transform.position.y);
        railB = new Vector2(railRange, prop.transform.position.y);
        tween.SetDuration(railTimeTravel);
        tween.Progress = 0.5f;
        Match.FireBall += StartTween;
    }

    void StartTween()
    {
        tween.StartTween();
    }

    public override void StopVariant()
    {
        Match.FireBall -= StartTween;
        // This stops an arc mid-sequence, so punish, the slab light and the arc are reset by hand
        // afterwards.
        StopAllCoroutines();
        tween.StopTween();
        punish = false;
        SetCurrentSlabLightActive(false);
        electricArc.gameObject.SetActive(false);

        base.StopVariant();
    }
    
    public void Update()
    {
        if (!mainContainer.activeInHierarchy) return;

        tween.UpdateTween();

        if (tween.Updating)
        {
            // Assigning a Vector2 sets the prop's z position to 0.
            prop.transform.position = Vector2.Lerp(railA, railB, tween.Progress);

            timer += Time.deltaTime;
            // timer only advances while the tween is running, so the time spent on an arc does not
            // count toward the next wait.
            if (timer >= currentTimerDuration)
            {
                // Pausing keeps the tween's progress, so travel resumes from the same point.
                tween.PauseTween();
                MakeElectricArc();
                timer = 0f;
                currentTimerDuration = randomWaitTime.GetRandomValue();
            }
        }

        if (punish)
        {
            DetectAndPunish();
        }
    }
    
    private void FixedUpdate()
    {
        if (punish)
        {
            foreach (GameObject g in alreadyTouch)
            {
                // Positions are matched to objects by list index; both lists are always appended
                // together.
                g.GetComponent<Rigidbody2D>().position = positionsWhenTouch[alreadyTouch.IndexOf(g)];
            }
        }
    }


    void MakeElectricArc()
    {
        // With int bounds the upper bound is excluded, so any slab index can be chosen.
        rdSlab = Random.Range(0, slabs.Length);
        StartCoroutine(ElectricArc());
    }

    IEnumerator ElectricArc()
    {
        SetCurrentSlabLightActive(true);
        spark.Play();
        yield return new WaitForSeconds(0.5f);
        
        SetCurrentSlabLightActive(false);
        yield return new WaitForSeconds(0.5f);
        
        spark.Play();
        SetCurrentSlabLightActive(true);
        yield return new WaitForSeconds(0.5f);
        
        SetCurrentSlabLightActive(false);
        yield return new WaitForSeconds(0.5f);
        
        spark.Play();
        SetCurrentSlabLightActive(true);
        yield return new WaitForSeconds(0.5f);

        punish = true;
        // The first detection runs right away. After that, Update keeps calling DetectAndPunish
        // while punish is true, so objects that cross the ray during the arc are caught too.
        DetectAndPunish();
        electricArc.SetPositions(new Vector3[] { ancorStartPos.position, slabs[rdSlab].transform.position });
        electricArc.gameObject.SetActive(true);
        
        yield return new WaitForSeconds(arcDuration);

        punish = false;
        alreadyTouch.Clear();
        positionsWhenTouch.Clear();
        SetCurrentSlabLightActive(false);
        electricArc.gameObject.SetActive(false);
        tween.StartTween();
    }
    
    void DetectAndPunish()
    {
        Vector2 direction = slabs[rdSlab].transform.position - ancorStartPos.position;
        float detectionDistance = 20f;
        
        RaycastHit2D ray = Physics2D.Raycast(ancorStartPos.position, direction, detectionDistance);
        
        Debug.DrawRay(ancorStartPos.position, direction * detectionDistance, Color.red, arcDuration);

        // Only the first collider along the ray is considered, so anything in front of a target
        // blocks it.
        if (ray.transform != null)
        {
            // Objects already caught are skipped, so their pinned position is not overwritten.
            if (!alreadyTouch.Contains(ray.transform.gameObject))
            {
                if (ray.transform.gameObject.layer == 9)
                {
                    alreadyTouch.Add(ray.transform.gameObject);
                    positionsWhenTouch.Add(ray.rigidbody.position);
                }
                if (ray.transform.gameObject.layer == 11)
                {
                    alreadyTouch.Add(ray.transform.gameObject);
                    positionsWhenTouch.Add(ray.rigidbody.position);
                    ray.transform.GetComponent<Toast>().burnedRatio = 1;
                }
                if (ray.transform.gameObject.layer == 12)
                {
                    alreadyTouch.Add(ray.transform.gameObject);
                    positionsWhenTouch.Add(ray.rigidbody.position);
                }
            }
        }
    }
    
    void SetCurrentSlabLightActive(bool active)
    {
        // Renderer.materials returns a copy of the array, so it has to be assigned back. The slab
        // needs at least two materials and the prop at least four.
        var mats = slabs[rdSlab].materials;
        mats[1] = active ? on : off;
        slabs[rdSlab].materials = mats;
        
        mats = prop.materials;
        mats[3] = active ? on : off;
        prop.materials = mats;
    }
}

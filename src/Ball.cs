/*
 * Base 2D ball. It keeps itself in the static Active and Shown lists and records its velocity each
 * physics step, so a bounce can compare the incoming and outgoing directions. It routes collisions
 * by layer to goal, toast or wall events, and it hides or shows itself by toggling its visual,
 * rigidbody simulation and collider. Collision enter stores the contact and the entry velocity;
 * collision exit runs BounceModifications, computes BounceDotProduct and raises the exit events.
 * Every 100 fixed steps a failsafe recentres a ball that has left the map's outer limits.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
[RequireComponent(typeof(Rigidbody2D), typeof(Collider2D))]
public class Ball : MonoBehaviour, IHideable, IHideableInstant, ITeleportable
{
    /// <summary>
    /// Holds every enabled Ball, hidden or not, while Shown holds only enabled balls that are not
    /// hidden.
    /// </summary>
    static List<Ball> active = new List<Ball>();
    public static List<Ball> Active { get => active; }

    static List<Ball> shown = new List<Ball>();
    public static List<Ball> Shown { get => shown; }

    [Header("Basic Infos")]
    public GameObject visual;
    protected bool hidden;
    public bool Hidden { get => hidden; }

    [Header("Basic Events")]
    public bool serveOnStart;

    public UnityAction OnGoal;
    public UnityAction OnBounceExit;
    /// <summary>
    /// One-shot: it is cleared right after being raised on the next bounce exit.
    /// </summary>
    public UnityAction AfterNextBounceExit;
    public UnityAction OnBounceEnter;
    public UnityAction<Collision2D> BounceModifications;
    public UnityAction OnToastCollide;
    public UnityAction OnWallCollide;

    /// <summary>
    /// Captured in FixedUpdate so that the collision callbacks, which run after the physics
    /// response, still see the velocity from before contact.
    /// </summary>
    protected Vector2 lastVelocity;
    protected Vector2 enterBounceVelocity;
    protected float bounceDotProduct;
    protected Vector2 bounceSurfaceNormal;
    protected Vector2 bounceContactPos;

    public new Collider2D collider { get; protected set; }
    public Rigidbody2D rb2d { get; protected set; }

    public float BounceDotProduct { get => bounceDotProduct; }
    public Vector2 BounceSurfaceNormal { get => bounceSurfaceNormal; set => bounceSurfaceNormal = value; }
    public Vector2 BounceContactPos { get => bounceContactPos; set => bounceContactPos = value; }

    UnityAction teleportCallback;

    public UnityAction OnLaunch;

    protected Collision2D lastEnterCollision;

    public float serveTimer;

    protected virtual void OnEnable()
    {
        if (!active.Contains(this))
            active.Add(this);
        if (!hidden && !shown.Contains(this))
            shown.Add(this);
        Map.PhysicsObjects.Add(rb2d);
    }
    protected virtual void OnDisable()
    {
        shown.Remove(this);
        active.Remove(this);
        Map.PhysicsObjects.Remove(rb2d);
    }
    protected virtual void Awake()
    {
        GrabComponents();
    }
    public void ResetAndAppear()
    {
        GrabComponents();
        Show();
    }

    void GrabComponents()
    {
        rb2d = gameObject.GrabComponentIfNull<Rigidbody2D>(rb2d);
        collider = gameObject.GrabComponentIfNull<Collider2D>(collider);
    }

    /// <summary>
    /// The failsafe runs once per 100 FixedUpdates, for example every 2 seconds at Unity's default
    /// 0.02 s fixed step.
    /// </summary>
    const int failsafeCheckRate = 100;
    int failsafeCheckCount;
    protected virtual void FixedUpdate()
    {
        if (rb2d == null)
            GrabComponents();

        lastVelocity = rb2d.velocity;


        failsafeCheckCount++;
        if (failsafeCheckCount >= failsafeCheckRate)
        {
            CheckFailSafe();
            failsafeCheckCount = 0;
        }
    }

    public void CheckFailSafe()
    {
        if (Map.Current == null)
            return;
        // Each axis is checked against outerLimits as a half-extent around the origin. With limits
        // (20, 12), a ball at x = -21 is reset to (0, 0) at rest.
        if (Mathf.Abs(transform.position.x) > Map.Current.outerLimits.x ||
           Mathf.Abs(transform.position.y) > Map.Current.outerLimits.y)
        {
            rb2d.position = Vector2.zero;
            rb2d.velocity = Vector2.zero;
        }
    }
    protected virtual void OnCollisionEnter2D(Collision2D coll)
    {
        if (!isActiveAndEnabled)
            return;

        // If there are no contacts, the normal and point keep their values from the previous
        // bounce.
        if (coll.contacts.Length > 0)
        {
            bounceSurfaceNormal = coll.contacts[0].normal;
            bounceContactPos = coll.contacts[0].point;
        }

        enterBounceVelocity = lastVelocity;

        if (coll.gameObject.layer == LayerMask.NameToLayer("Goal"))
        {
            // While goals are inactive, a goal hit raises none of the goal, toast or wall events,
            // but OnBounceEnter still fires.
            if (Match.GoalsActive)
            {
                OnGoalCollide();
                // OnGoal listeners run before the goal's Score call.
                coll.gameObject.GetComponent<Goal>().Score();
            }
        }
        else if (coll.gameObject.layer == LayerMask.NameToLayer("Toast"))
        {
            OnToastCollide.Raise();
        }
        else
        {
            OnWallCollide.Raise();
        }

        lastEnterCollision = coll;
        OnBounceEnter.Raise();

    }
    protected virtual void OnCollisionExit2D(Collision2D coll)
    {
        if (!isActiveAndEnabled)
            return;
        // BounceModifications can change rb2d.velocity before the dot product and OnBounceExit
        // read it.
        BounceModifications.Raise(coll);

        CalculateBounceDot();

        OnBounceExit.Raise();

        AfterBounceExitEvent();
    }
    protected virtual void AfterBounceExitEvent()
    {
        AfterNextBounceExit.Raise();
        AfterNextBounceExit = null;
    }
    protected virtual void OnGoalCollide()
    {
        OnGoal.Raise();
    }

    protected void CalculateBounceDot()
    {
        // The result is 1 when the ball keeps its direction, -1 for a straight rebound and 0 for a
        // right-angle turn. A zero velocity normalizes to zero and also gives 0.
        bounceDotProduct = Vector2.Dot(enterBounceVelocity.normalized, rb2d.velocity.normalized);
    }

    /// <summary>
    /// Returns the first non-null entry of Active and removes destroyed entries as it goes; the i--
    /// keeps the index on the next entry. If none is found and forceActive is set, it enables the
    /// current variant's default ball and returns it.
    /// </summary>
    public static Ball GetActiveBall(bool forceActive)
    {
        if (Active != null)
        {
            for (int i = 0; i < Active.Count; i++)
            {
                if (Active[i] == null)
                    Active.RemoveAt(i--);
                else
                    return Active[i];
            }
        }


        if (!forceActive)
            return null;

        if (MatchVariantHandler.Current != null)
        {
            MatchVariantHandler.Current.defaultBall.gameObject.SetActive(true);
            return MatchVariantHandler.Current.defaultBall;
        }
        return null;
    }

    public void HideWithPuff()
    {
        puffHideFeedback.item?.Feedback();
        Hide();
    }

    [SerializeField]
    IFeedback_Obj puffHideFeedback;

    public virtual void Hide()
    {
        // Repeated calls do nothing. A hidden ball stays in Active and leaves only Shown.
        if (hidden)
            return;

        shown.Remove(this);

        visual.SetActive(false);


        // Static bodies take no velocity, so velocity is cleared only for other body types.
        if (rb2d.bodyType != RigidbodyType2D.Static)
            rb2d.velocity = Vector2.zero;
        rb2d.isKinematic = true;
        rb2d.simulated = false;
        rb2d.Sleep();

        collider.enabled = false;

        hidden = true;
    }

    public static void HideAllWithPuff()
    {
        for (int i = Active.Count - 1; i >= 0; i--)
        {
            Active[i].HideWithPuff();
        }
    }
    public static void HideAll()
    {
        for (int i = Active.Count - 1; i >= 0; i--)
        {
            Active[i].Hide();
        }
    }

    public virtual void HideInstant()
    {
        Hide();
    }

    /// <summary>
    /// Show zeroes the velocity when the ball was hidden, so the launch velocity is assigned after
    /// ShowInstant.
    /// </summary>
    public void LaunchBall(Transform basePosition, Vector2 velocity)
    {
        transform.position = basePosition.position;
        ShowInstant();
        rb2d.velocity = velocity;

        OnLaunch.Raise();
    }

    public virtual void Show()
    {
        // Acts only on a hidden ball, so calling Show on a visible ball leaves its velocity
        // untouched.
        if (!hidden)
            return;

        if(!shown.Contains(this))
            shown.Add(this);

        GrabComponents();

        visual.SetActive(true);

        rb2d.isKinematic = false;
        rb2d.velocity = Vector2.zero;
        rb2d.simulated = true;
        rb2d.WakeUp();
        collider.enabled = true;

        hidden = false;
    }

    public virtual void ShowInstant()
    {
        Show();
    }

    /// <summary>
    /// Moves the transform only. teleportCallback is raised separately through
    /// RaiseTeleportCallback.
    /// </summary>
    public void Teleport(Vector3 position, Quaternion rotation)
    {
        transform.position = position;
        transform.rotation = rotation;
    }


    public void AddTeleportCallback(UnityAction action)
    {
        teleportCallback += action;
    }
    public void RemoveTeleportCallback(UnityAction action)
    {
        teleportCallback -= action;
    }
    public void RaiseTeleportCallback()
    {
        teleportCallback.Raise();
    }
}

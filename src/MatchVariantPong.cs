/*
 * Turns a match into a pong variant for as long as it runs. StartVariant limits toasts and
 * toasters to vertical movement and saves, then overrides, the toaster bump settings. It also
 * turns off burning, toast pickup and the top tilted collider, flattens the repulsors, serves the
 * PongBall and swaps the replay camera's default material for pongFilter. StopVariant writes the
 * saved values back and re-enables the rest. Update mirrors ReplayMaster.Replaying into
 * pongFilter, and the replay filter's black-and-white flag is set at start and cleared when the
 * next replay ends or on disable.
 */
using UnityEngine;
using RenroVexFramework.Graphics;
using RenroVexFramework.Physics;

public class MatchVariantPong : MatchVariant
{
    [Header("Scores")]
    public UpdatePongScore[] pongScores;

    [Header("Match Objects")]
    public DistanceExpose scanDistanceExpose;
    public PongBall pongBall;
    /// <summary>
    /// Toast.CanBurn as it was before StartVariant, written back by StopVariant.
    /// </summary>
    bool toastsCouldBurn;
    public ToastWhiteForceExpose toastWhiteControl;       
    /// <summary>
    /// These bump settings are copied from the first toaster only, and StopVariant writes the same
    /// values into every toaster.
    /// </summary>
    MinMax defaultToasterBumpHeight;
    MinMax defaultToasterFullBumpHeight;
    bool defaultYoshiBumps;

    [Header("Camera Filters")]
    public Material pongFilter;
    public Material replayFilter;

    [Header("Replay VHS Mask")]
    bool replaying;

    [Header("Start Anim")]
    public Animator animator;

    Material defaultCameraFilter;
    /// <summary>
    /// Stores each repulsor's X scale, captured in HandleRepulsors and indexed like
    /// MatchTerrain.Current.repulsorsTransform. StopVariant reads it back, so StartVariant must
    /// have run first.
    /// </summary>
    float[] defaultRepulsorsScaleX;

    private void Start()
    {
        toastWhiteControl.SetForce(0f);
        scanDistanceExpose.SetValues();


        // Pushes the current replay state once, so pongFilter is already correct before the first
        // comparison in Update.
        UpdateReplayingState();
    }

    protected override void OnDisable()
    {
        base.OnDisable();
        // Clears the black-and-white flag on the material so it does not stay set after this
        // component is disabled.
        replayFilter.SetFloat("_FullBlackAndWhite", 0);
    }

    private void Update()
    {
        if (ReplayMaster.Replaying != replaying)
        {
            UpdateReplayingState();
        }
    }

    public override void StartVariant()
    {
        base.StartVariant();
        // Rebind resets the start animator to its default state, so the intro runs from its
        // beginning each time the variant starts.
        animator.Rebind();

        SetObjectFixationAll(true);
        // Defaults are read from the first toaster before it is overwritten. After that, every
        // toaster gets the fixed 0.6 to 1.2 bump ranges and has yoshi bumps turned off.
        for (int i = 0; i < Toaster.Currents.Count; i++)
        {
            if (i == 0)
            {
                defaultToasterBumpHeight = Toaster.Currents[i].toasterBump.bumpHeight;
            }
            if (i == 0)
            {
                defaultToasterFullBumpHeight = Toaster.Currents[i].toasterBump.fullBumpHeight;
            }
            if (i == 0)
            {
                defaultYoshiBumps = Toaster.Currents[i].toasterBump.yoshiBumps.active;
            }

            Toaster.Currents[i].toasterBump.bumpHeight = new MinMax(0.6f, 1.2f);
            Toaster.Currents[i].toasterBump.fullBumpHeight = new MinMax(0.6f, 1.2f);
            Toaster.Currents[i].toasterBump.yoshiBumps.active = false;
        }

        MatchTerrain.Current.SetActiveTopTiltedCollider(false);

        toastsCouldBurn = Toast.CanBurn;
        Toast.CanBurn = false;

        ToasterPickUpToast.Enabled = false;

        for (int i = 0; i < pongScores.Length; i++)
        {
            pongScores[i].UpdateScore();
        }
        // The repulsors are flattened before the serve, and their original X scales are kept for
        // StopVariant.
        HandleRepulsors();

        pongBall.ServeBall();

        // The previous default material is stored so StopVariant can put it back on the replay
        // camera.
        defaultCameraFilter = ReplayMaster.camera.defaultMaterial;
        ReplayMaster.camera.defaultMaterial = pongFilter;

        replayFilter.SetFloat("_FullBlackAndWhite", 1);
        // OnReplayEnd unsubscribes itself, so only the first replay end after the start clears the
        // black-and-white flag.
        ReplayMaster.OnReplayEnd += OnReplayEnd;
    }

    public override void StopVariant()
    {
        base.StopVariant();

        toastWhiteControl.SetForce(0f);
        SetObjectFixationAll(false);
        for (int i = 0; i < Toaster.Currents.Count; i++)
        {
            Toaster.Currents[i].toasterBump.bumpHeight = defaultToasterBumpHeight;
            Toaster.Currents[i].toasterBump.fullBumpHeight = defaultToasterFullBumpHeight;
            Toaster.Currents[i].toasterBump.yoshiBumps.active = defaultYoshiBumps;
        }

        Toast.CanBurn = toastsCouldBurn;

        ToasterPickUpToast.Enabled = true;

        MatchTerrain.Current.SetActiveTopTiltedCollider(true);

        ReplayMaster.camera.defaultMaterial = defaultCameraFilter;

        // The indexes line up with those saved in HandleRepulsors. Only X is restored; Y and Z
        // keep whatever values they hold now.
        for (int i = 0; i < MatchTerrain.Current.repulsorsTransform.Length; i++)
        {
            Vector3 repulsorsScale = MatchTerrain.Current.repulsorsTransform[i].localScale;
            repulsorsScale.x = defaultRepulsorsScaleX[i];
            MatchTerrain.Current.repulsorsTransform[i].localScale = repulsorsScale;
        }
    }

    /// <summary>
    /// Applies the same constraint change to the Rigidbody2D of every active toast and every
    /// current toaster.
    /// </summary>
    public void SetObjectFixationAll(bool fix)
    {
        for (int i = 0; i < Toast.Active.Count; i++)
        {
            SetObjectFixation(Toast.Active[i].rb2D, fix);
        }
        for (int i = 0; i < Toaster.Currents.Count; i++)
        {
            SetObjectFixation(Toaster.Currents[i].rb2d, fix);
        }
    }

    private void UpdateReplayingState()
    {
        pongFilter.SetFloat("_IsReplaying", ReplayMaster.Replaying ? 1 : 0);
        replaying = ReplayMaster.Replaying;
    }

    public void SetObjectFixation(Rigidbody2D rb2d, bool fix)
    {        
        if (fix)
        {
            // Freezing X and rotation leaves each body free to move only along Y.
            rb2d.constraints = RigidbodyConstraints2D.FreezePositionX | RigidbodyConstraints2D.FreezeRotation;
        }
        else
        {
            rb2d.constraints = RigidbodyConstraints2D.None;
        }
    }

    public void OnReplayEnd()
    {
        replayFilter.SetFloat("_FullBlackAndWhite", 0);
        ReplayMaster.OnReplayEnd -= OnReplayEnd;       
    }

    private void HandleRepulsors()
    {
        Vector3 repulsorsScale = Vector3.one;
        // Zero X scale flattens each repulsor horizontally; StopVariant gives the saved scale back.
        defaultRepulsorsScaleX = new float[MatchTerrain.Current.repulsorsTransform.Length];
        for (int i = 0; i < MatchTerrain.Current.repulsorsTransform.Length; i++)
        {
            repulsorsScale = MatchTerrain.Current.repulsorsTransform[i].localScale;
            defaultRepulsorsScaleX[i] = repulsorsScale.x;
            repulsorsScale.x = 0;
            MatchTerrain.Current.repulsorsTransform[i].localScale = repulsorsScale;
        }
    }
}

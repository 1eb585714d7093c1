/*
 * A match variant that adds a wall, raises toaster eject force and keeps a toast in play until the
 * ball is fired. StartVariant creates the wall, listens to Match.FireBall to note the launch,
 * saves one eject force and gives every slot ejectForce. StopVariant destroys the wall, stops
 * listening and writes the saved force back. While this variant is current and before the launch,
 * Update spawns a toast at the origin whenever none is active.
 */
using UnityEngine;

public class MatchVariantWallToastsCenter : MatchVariant
{
    [Header("Launcher")]
    public Animation anim;
    [Space]
    public GameObject leftButton;
    public GameObject rightButton;

    [Header("Side")]
    public bool left;
    public bool right;

    [Header("Wall")]
    public GameObject wallPrefab;
    GameObject currWall;
    bool ballLaunched;

    public ParticleSystem spawnPuff;
    public MinMax ejectForce = new MinMax(3, 26);
    MinMax oldForce;

    public override void StartVariant()
    {
        base.StartVariant();
        anim.Play("StartVariant");
        left = false;
        right = false;
        ballLaunched = false;

        Match.FireBall += RecordBallLaunch;
        currWall = Instantiate(wallPrefab, Vector3.zero, Quaternion.identity, mainContainer.transform);

        // Needs at least one current toaster; this single value from the first toaster's left slot
        // is what every slot gets back in StopVariant.
        oldForce = Toaster.Currents[0].leftSlot.ejector.ejectForce;
        foreach (Toaster toaster in Toaster.Currents)
        {
            toaster.leftSlot.ejector.ejectForce = ejectForce;
            toaster.rightSlot.ejector.ejectForce = ejectForce;
        }
    }

    public void RecordBallLaunch()
    {
        ballLaunched = true;
    }

    void Update()
    {
        if (Current != this) return;
        
        if (Toast.Active.Count <= 0 && !ballLaunched)
        {
			ToastPool.Current.SpawnToast(Vector3.zero, Quaternion.identity);
            spawnPuff.Emit(6);
        }
    }

    public override void StopVariant()
    {
        Destroy(currWall);
        Match.FireBall -= RecordBallLaunch;
        base.StopVariant();

        foreach (Toaster toaster in Toaster.Currents)
        {
            toaster.leftSlot.ejector.ejectForce = oldForce;
            toaster.rightSlot.ejector.ejectForce = oldForce;
        }
    }
}

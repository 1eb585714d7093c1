/*
 * While active, disables the ground collider, turns off each toaster's fall failsafe, turns on its
 * smash bubble, and hides the launcher's animator object two seconds after each ball fire.
 * StopVariant undoes each of these and reactivates every toaster.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MatchVariantBreakingSlabs : MatchVariant
{
    [Header("BreakingSlab")]
    public List<BreakingSlab> breakingSlabs;
    
    List<Toaster> toasters;
    
    [Header("HARD REF")]
    public BallLauncher ballLauncher;

    public override void StartVariant()
    {
        base.StartVariant();
        
        MatchTerrain.Current.groundCollider.enabled = false;
        // This keeps the same list instance as Toaster.Currents. StopVariant loops over it, so
        // StartVariant must run first.
        toasters = Toaster.Currents;
        Match.FireBall += DisableLauncherLater;
        for (var i = 0; i < toasters.Count; i++)
        {
            var toaster = toasters[i];
            toaster.toasterFallFailSafe.enabled = false;
            toaster.SetSmashBubbleActive(true);
        }
    }

    private void DisableLauncherLater()
    {
        StartCoroutine(DisableLauncher());
    }

    IEnumerator DisableLauncher()
    {
        yield return new WaitForSeconds(2f);
        ballLauncher.animator.gameObject.SetActive(false);
    }

    public override void StopVariant()
    {
        base.StopVariant();
        
        Match.FireBall -= DisableLauncherLater;
        
        ballLauncher.animator.gameObject.SetActive(true);
        MatchTerrain.Current.groundCollider.enabled = true;
        
        for (int i = 0; i < toasters.Count; i++)
        {
            // Toasters may have been deactivated during the variant, so they are switched back on.
            toasters[i].gameObject.SetActive(true);
        }
        foreach (var toaster in toasters)
        {
            toaster.toasterFallFailSafe.enabled = true;
            toaster.SetSmashBubbleActive(false);
        }
    }
}

/*
 * While the variant runs, keeps one sphere collider per current toaster placed one unit along that
 * toaster's local up and turned to match it. The colliders are scaled to
 * VariantModifiers.CurrentScale. Colliders beyond the toaster count are parked far away, and the
 * toaster blockers are enabled only when the scale is 1.
 */
using UnityEngine;

public class MatchVariantBasket : MatchVariant
{
    public SphereCollider[] toasterColliders;
    public SphereCollider ball;
    public Cloth cloth1, cloth2;
    private bool animateColliders;

    public Collider2D[] toasterBlockers;

    public override void StartVariant()
    {
        base.StartVariant();
        animateColliders = true;
        foreach (var blocker in toasterBlockers)
        {
            blocker.gameObject.SetActive(VariantModifiers.CurrentScale == 1f);
        }

        for (var i = 0; i < toasterColliders.Length; i++)
        {
            toasterColliders[i].transform.localScale = Vector3.one * VariantModifiers.CurrentScale;
        }

        // Spare colliders are moved to 999 on each axis, well away from the play area.
        for (int i = Toaster.Currents.Count; i < toasterColliders.Length; i++)
        {
            toasterColliders[i].transform.position = new Vector3(999f, 999f, 999f);
        }
    }

    void Update()
    {
        if (!animateColliders) return;
        // toasterColliders must hold at least as many entries as Toaster.Currents.
        for (int i = 0; i < Toaster.Currents.Count; i++)
        {
            // TransformPoint applies the toaster's rotation and scale to the offset.
            toasterColliders[i].transform.position = Toaster.Currents[i].transform.TransformPoint(Vector3.up);
            toasterColliders[i].transform.rotation = Toaster.Currents[i].transform.rotation;
        }
    }

    public override void StopVariant()
    {
        base.StopVariant();
        animateColliders = false;
    }
}

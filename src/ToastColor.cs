/*
 * Drives burn, fire and highlight shader values on the toast's renderer through a per-renderer
 * property block. The setters store the new values and then push all three at once through
 * UpdateColor, so the shared material is never modified.
 */
using UnityEngine;

public class ToastColor : MaterialColor {

    [Range(0f, 1f)]
    public float burnAmount;
    [Range(0f, 1f)]
    public float fireForce;
    [Range(0f, 1f)]
    public float highlight;

    private float oldBurn;
    private float oldFire;
    private float oldHighlight;

    // initialize everything
    protected override void Awake() {
        // Awake replaces the base setup, so the renderer lookup and block creation must happen
        // here before any setter calls UpdateColor.
        if (mr == null) mr = GetComponent<MeshRenderer>();
        propBlock = new MaterialPropertyBlock();
        if (mr != null) {
            mr.GetPropertyBlock(propBlock);
            propBlock.SetFloat("_Seed", 0.49f);
            mr.SetPropertyBlock(propBlock);
        }
    }

    public void SetBurned(float _burn, float _fireForce) {
        burnAmount = _burn;
        fireForce = _fireForce;
        UpdateColor();
    }

    public void SetHighlight(float _highlight) {
        highlight = _highlight;
        UpdateColor();
    }

    public void UpdateToastColor() {
        UpdateColor();
    }

    // only change the value associated with the property name
    protected override void UpdateColor() {
        if (mr != null) {
            // Reading the current block first keeps values set elsewhere, such as the seed written
            // in Awake, instead of wiping them.
            mr.GetPropertyBlock(propBlock);
            propBlock.SetFloat("_BurnAmount", burnAmount);
            propBlock.SetFloat("_FireForce", fireForce);
            propBlock.SetFloat("_Highlight", highlight);
            mr.SetPropertyBlock(propBlock);

            oldBurn = burnAmount;
            oldFire = fireForce;
            oldHighlight = highlight;
        }
    }


}

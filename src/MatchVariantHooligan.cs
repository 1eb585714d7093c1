/*
 * Hooligan match variant. StartVariant records the ceiling trap position and the default replay
 * filter, switches the replay camera to pixelFilter, disables the ceiling collider and hooks the
 * entrance animation to Match.FireBall; StopVariant undoes each change. StopVariant relies on
 * values captured by StartVariant, so it must come after it. The public GoHooligan, GoSecurity and
 * LightOff calls set the AI toasters moving and darken the ambient light.
 */
using System.Collections.Generic;
using UnityEngine;

public class MatchVariantHooligan : MatchVariant {

    [Header("StartAnim")]
    public Animation guestEntrance;

    public Transform ceilingTrap;
    private Vector3 startTrapPos;

    public GameObject tvAlert;

    public Material ceilTrapMaterial;
    public Color ceilTrapColor;

    [Header("Security")]
    public List<ToasterSecurityIA> securitysIA;

    [Header("Hooligan")]
    public ToasterRandomIA hooliganIA;

    [Header("Ambient")]
    public Color darkColor;

    public GameObject beacons;

    private Material defaultFilter;
    public Material pixelFilter;

    public override void StartVariant()
    {
        base.StartVariant();

        startTrapPos = ceilingTrap.position;

        Match.FireBall += PlayStartAnim;

        MatchTerrain.Current.ceilingCollider.enabled = false;

        defaultFilter = ReplayMaster.camera.defaultMaterial;
        ReplayMaster.camera.defaultMaterial = pixelFilter;

        tvAlert.SetActive(false);

        ceilTrapMaterial.SetColor("_Color", ceilTrapColor);
    }

    public override void StopVariant()
    {
        base.StopVariant();

        Match.FireBall -= PlayStartAnim;

        MatchTerrain.Current.ceilingCollider.enabled = true;

        ceilingTrap.position = startTrapPos;

        ceilTrapMaterial.SetColor("_Color", ceilTrapColor);

        // Ambient light goes back to white here, undoing LightOff.
        RenderSettings.ambientSkyColor = Color.white;

        beacons.SetActive(false);

        ReplayMaster.camera.defaultMaterial = defaultFilter;

        guestEntrance.Stop();

        tvAlert.SetActive(false);
    }

    void PlayStartAnim()
    {
        guestEntrance.Play();
    }

    public void GoHooligan()
    {
        hooliganIA.TopLargage();
    }

    public void GoSecurity()
    {
        foreach (ToasterSecurityIA t in securitysIA)
        {
            t.TopLargage();            
        }
    }

    public void LightOff()
    {
        // Color.Lerp clamps t to 1, so the ambient sky becomes darkColor.
        RenderSettings.ambientSkyColor = Color.Lerp(Color.white, darkColor, 2f);
    }
}

/*
 * Relays two parameterless calls: one to the launcher's appear sound and one to the accordion
 * sound.
 */
using UnityEngine;

public class EventAnim : MonoBehaviour
{
    public BallLauncherSFX sfx;
    public FoldingAccordion foldingAccordion;

    public void TubeAppear()
    {
        sfx.PlayAppear();
    }

    public void AccordeonThing()
    {
        foldingAccordion.AccordionSound();
    }
}

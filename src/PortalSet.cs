/*
 * Switches a group of portals on and off together, either through each portal's countdown and
 * animations or instantly.
 */
using UnityEngine;

public class PortalSet : MonoBehaviour
{
    public Portal[] portals;

    public void EnableSet()
    {
        gameObject.SetActive(true);

        for (int i = 0; i < portals.Length; i++)
        {
            portals[i].StartCountdown();
        }
    }

    public void DisableSet()
    {
        // This needs at least one portal. Only the first portal's OUT exit is awaited, and the
        // event is registered before Hide starts the OUT animation.
        portals[0].animator.AddExitEvent("OUT", () => { gameObject.SetActive(false); });

        for (int i = 0; i < portals.Length; i++)
        {
            portals[i].Hide();
        }
    }
    public void DisableSetIntant()
    {
        for (int i = 0; i < portals.Length; i++)
        {
            portals[i].HideInstant();
        }

        gameObject.SetActive(false);
    }
}

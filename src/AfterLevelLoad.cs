/*
 * Calls Match.AfterLevelLoad once, from this component's Unity Start callback.
 */
using UnityEngine;
public class AfterLevelLoad : MonoBehaviour
{
    void Start()
    {
        Match.AfterLevelLoad();
    }
}

/*
 * Shows and hides a menu object holding one confirm and one cancel callback, both set each time it
 * opens. Confirm or Cancel runs its callback if present, then deactivates the object. Opening with
 * a scene name stores it and makes confirm load it through SceneST.
 */
using UnityEngine;
using UnityEngine.Events;

public class MenuOneShot : Menu
{
    protected UnityAction confirmAction;
    protected string nextSceneName;
    protected UnityAction cancelAction;


    public virtual void Cancel()
    {
        if (cancelAction != null)
        {
            cancelAction();
        }
        
        gameObject.SetActive(false);
    }

    public virtual void Confirm()
    {
        if (confirmAction != null)
        {
            confirmAction();
        }

        gameObject.SetActive(false);
        // Only the confirm callback is cleared here; the cancel callback stays until the next
        // OpenNewMenu overwrites it.
        confirmAction = null;
    }

    public virtual void OpenNewMenu()
    {
        OpenNewMenu(null, null);
    }

    public virtual void OpenNewMenu(string sceneName)
    {
        nextSceneName = sceneName;  

        OpenNewMenu(
            new UnityAction(GoToNextScene),
            null
        );
    }

    public virtual void OpenNewMenu(UnityAction onConfirm, UnityAction onCancel)
    {
        confirmAction = onConfirm;
        cancelAction = onCancel;

        gameObject.SetActive(true);
    }

    public virtual void CloseMenu()
    {
        gameObject.SetActive(false);
    }

    protected virtual void GoToNextScene()
    {
        SceneST.LoadScene(nextSceneName);
    }
}

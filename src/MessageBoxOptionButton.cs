/*
 * Selects its button through a menu input module one frame after the object is next enabled, but
 * only if SelectOnNextEnable has armed it. The flag is cleared after selecting, so each arming
 * selects only once.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class MessageBoxOptionButton : MonoBehaviour {
    public ButtonStyleView styleView;
    public Button button;

    private MenuInputModule inputModule;
    private bool activateOnEnable;

    public void SelectOnNextEnable(MenuInputModule module)
    {
        inputModule = module;
        activateOnEnable = true;
    }

    private void OnEnable()
    {
        if (activateOnEnable)
        {
            StartCoroutine(SelectCoroutine());
        }
    }

    private IEnumerator SelectCoroutine()
    {
        yield return null;
        styleView = gameObject.GrabComponentIfNull(styleView);
        button = gameObject.GrabComponentIfNull(button);

        inputModule.firstSelected = button;
        inputModule.Select(button);
        activateOnEnable = false;
    }
}

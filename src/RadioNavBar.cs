/*
 * Each frame, shows only the first category whose toggle is on, making its panel visible and
 * interactable and hiding all the others. When no toggle is on, every panel is hidden.
 */
using UnityEngine;

public class RadioNavBar : MonoBehaviour {
    [System.Serializable]
    public struct RadioNavBarCategory {
        public ToggleRadioButtons head;
        public CanvasGroup menu;

        public bool enabled {
            get {
                // A category without a head counts as off.
                if (head == null) return false;
                return head.Toggle.isOn;
            }
        }
    }
    public MenuInputModule inputModule;
    public RadioNavBarCategory[] categories;

    private void Update() {
        bool hadAnyActiveTab = false;
        for (int i = 0; i < categories.Length; i++) {
            bool state = !hadAnyActiveTab && categories[i].enabled;
            categories[i].menu.interactable = state;
            categories[i].menu.gameObject.SetActive(state);
            hadAnyActiveTab |= state;
        }
    }

}

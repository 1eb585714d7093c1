using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class EventSensitiveScrollRect : MonoBehaviour, IUpdateSelectedHandler {
    ScrollRect sr;

    public void Awake() {
        sr = this.gameObject.GetComponent<ScrollRect>();
    }

    static float SCROLL_MARGIN = 0.3f;

    // When this element is selected, make sure it's not going outside the 'viewport'
    public void OnUpdateSelected(BaseEventData eventData) {
        // Positions are measured downward from the content top, so item y values are zero or
        // negative.
        float maxItemPos = sr.content.rect.height;
        float height = sr.viewport.rect.height;
        float itemPos = eventData.selectedObject.transform.localPosition.y;
        float itemHeightUp = itemPos + eventData.selectedObject.GetComponent<RectTransform>().rect.height / 2;
        float itemHeightDown = itemPos - eventData.selectedObject.GetComponent<RectTransform>().rect.height / 2;
        // curMin is the lowest visible content y; at normalized y 1 it equals -height, the top of
        // the view.
        float curMin = (maxItemPos - height) * sr.normalizedPosition.y - maxItemPos;
        float curMax = curMin + height;

        float scrollTo = 0;

        if (itemHeightUp > curMax) {
            // A margin of 0.3 item heights is left past the edge the view scrolls toward.
            scrollTo = itemHeightUp - height + eventData.selectedObject.GetComponent<RectTransform>().rect.height * SCROLL_MARGIN;
        } else if (itemHeightDown < curMin) {
            scrollTo = itemHeightDown - eventData.selectedObject.GetComponent<RectTransform>().rect.height * SCROLL_MARGIN;
        } else {
            return;
        }

        // This maps content y back to a normalized position; scrolled content that is no taller
        // than the viewport divides by zero or a negative.
        float normalizeScroll = (scrollTo + maxItemPos) / (maxItemPos - height);

        // Horizontal scroll is always reset to 0.
        sr.normalizedPosition = new Vector2(0, Mathf.Clamp01(normalizeScroll));
    }
}

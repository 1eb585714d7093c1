/*
 * Draws one player's axis-pole icon through the view's lookup table at start and whenever the
 * application regains focus; player ids of 3 or lower are skipped.
 */
using UnityEngine;
using Rewired;
public class KeyboardAxisIcon : MonoBehaviour {
	public InputIconView view;
	public int playerId;
	public int axisId;
	public Pole pole;
    void Start() {
        UpdateView();
    }
    void OnApplicationFocus(bool focusStatus) {
        if (!focusStatus) return;
        UpdateView();
    }
    public void UpdateView() {
        if ( playerId <= 3 ) return;
        view.lookTable.DisplayInputIcon(view, playerId, axisId, pole);
    }
}

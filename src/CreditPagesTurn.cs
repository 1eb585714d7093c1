/*
 * Shows the credits as pairs of left and right page textures on four materials, taking the French
 * arrays when the global language is French and the English ones otherwise. Update reads every
 * Rewired player's left/right buttons and rounded horizontal axis, and TurnPage steps the page
 * index, swaps the textures and plays a page-turn animation. While that animation runs,
 * isAnimating blocks all input, and the animator's exit callback UpdateBothPages shows the final
 * pages and clears the flag. Start shows page 0 and disables the left collider because no earlier
 * page exists.
 */
using UnityEngine;
using UnityEngine.Events;
using Rewired;
public class CreditPagesTurn : MonoBehaviour {
    public Texture2D[] pagesLen;
    public Texture2D[] pagesRen;
    public Texture2D[] pagesLfr;
    public Texture2D[] pagesRfr;
    /// <summary>
    /// Any language other than French falls back to English. Left and right arrays are read with
    /// the same index, and bounds come from the left array only, so both arrays of a language need
    /// at least that many pages.
    /// </summary>
    public Texture2D[] GetPages (Side side) {
        if ( GlobalOptions.language == SupportedLanguages.French ) {
            return (side == Side.Left) ? pagesLfr : pagesRfr; 
        } else {
            return (side == Side.Left) ? pagesLen : pagesRen; 
        }
    }
    public Material left;
    public Material right;
    public Material leftTrans;
    public Material rightTrans;
    Rewired.Player rePlayer;
    int currProgress = 0;
    int lastProgress = 0;
    public int currentPage {
        get {
            return currProgress;
        }
    }
    public Animator animator;
    public Collider lCollider;
    public Collider rCollider;
    bool isAnimating = false;
    public AudioSource audioSource;
    public AudioClipSet pageTurnSound;
    /// <summary>
    /// Holds the last rounded axis value per Rewired player index. A held stick then turns only one
    /// page, and the axis must return to 0 before the next turn in that direction.
    /// </summary>
    int[] lastAxisMove = new int[8];

    void Start() {
        left.SetTexture("_MainTex", GetPages(Side.Left)[currProgress]);
        right.SetTexture("_MainTex", GetPages(Side.Right)[currProgress]);
        lCollider.enabled = false;
    }
    void Update() {
        if ( isAnimating ) return;
        for ( int i = 0; i < ReInput.players.playerCount; i ++ ) {
            rePlayer = ReInput.players.GetPlayer(i);
            if ( rePlayer.GetButtonDown(MyInputs.Left) ) {
                TurnPage(-1);
                // Recording the button direction keeps the axis branch from turning the page a
                // second time when the same move also shows on the axis.
                lastAxisMove[i] = -1;
            }
            else if ( rePlayer.GetButtonDown(MyInputs.Right) ) {
                TurnPage(1);
                lastAxisMove[i] = 1;
            }
            else {
                // Example: an axis of 0.6 rounds to 1; if the last value was 0 the page turns
                // forward once, and later frames at 1 do nothing until the axis drops below 0.5.
                int axisMove = Mathf.RoundToInt(rePlayer.GetAxis(MyInputs.MenuNavX));
                if ( axisMove != lastAxisMove[i] ) {
                    lastAxisMove[i] = axisMove;
                    if ( axisMove == 1) TurnPage(1);
                    else if ( axisMove == -1) TurnPage(-1);
                }
            }
        }
    }
    public void TurnPage(int side) {
        if ( isAnimating ) return;
        // Going back from page 0 or forward from the last left page does nothing. With steps of ±1
        // this makes the clamp below a no-op.
        if (( currProgress <= 0 && side < 0) || ( currProgress >= GetPages(Side.Left).Length - 1 && side > 0)) return;
        lastProgress = currProgress;
        currProgress +=  side;
        currProgress = Mathf.Clamp(currProgress, 0, GetPages(Side.Left).Length - 1);
        // Forward: the static right page already shows the new page and the static left keeps the
        // old one, while the turning sheet's materials get the new left and old right. Going back
        // mirrors this.
        if ( side > 0 ) {
            right.SetTexture("_MainTex", GetPages(Side.Right)[currProgress]);
            left.SetTexture("_MainTex", GetPages(Side.Left)[lastProgress]);
            leftTrans.SetTexture("_MainTex", GetPages(Side.Left)[currProgress]);
            rightTrans.SetTexture("_MainTex", GetPages(Side.Right)[lastProgress]);
        }
        else {
            left.SetTexture("_MainTex", GetPages(Side.Left)[currProgress]);
            leftTrans.SetTexture("_MainTex", GetPages(Side.Left)[lastProgress]);
            rightTrans.SetTexture("_MainTex", GetPages(Side.Right)[currProgress]);
            right.SetTexture("_MainTex", GetPages(Side.Right)[lastProgress]);
        }
        string animationName = "Page Turn ";
        // Only -1 picks "L"; any other value, including 1, plays "Page Turn R".
        animationName += side == -1 ? "L" : "R";
        animator.PlayWithExitEvent(animationName, UpdateBothPages);
        isAnimating = true;
        // Each collider is enabled only when a turn in its direction is still possible.
        lCollider.enabled = currProgress > 0;
        rCollider.enabled = currProgress < GetPages(Side.Left).Length - 1;
        audioSource.PlayOneShotFromSet(pageTurnSound);
    }
    /// <summary>
    /// Runs when the turn animation exits: both static pages show the current spread and input is
    /// accepted again.
    /// </summary>
    public void UpdateBothPages() {
        left.SetTexture("_MainTex", GetPages(Side.Left)[currProgress]);
        right.SetTexture("_MainTex", GetPages(Side.Right)[currProgress]);
        isAnimating = false;
    }

}

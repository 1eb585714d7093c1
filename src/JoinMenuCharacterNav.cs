/*
 * Lets one join slot browse a shared skin list and claim one skin. Each frame applies navInput and
 * then redraws the view. Claiming marks the skin Assigned on the shared asset, which blocks every
 * other slot's Submit for it, and copies the skin and its team into the player config.
 */
using UnityEngine;
using UnityEngine.Serialization;

public class JoinMenuCharacterNav : MonoBehaviour {
    public bool assigned;
    public JoinMenuCharacterView view;    
    public GamePlayerConfig playerConfig;
    public ToasterSkinList skinList;
    public int currSkinID;
    public Vector2 navInput;
    Direction? lastMove;
    public ToasterSkin CurrentSkin {
        get {
            return skinList.skins[currSkinID];
        }
    }
    void OnDisable() {
        view.OnDisable();
    }
    void Update() {
        ProcessNavigation();
        view.UpdateView(CurrentSkin, assigned, playerConfig);
    }
    public bool Submit() {
        // Fails when anyone has claimed the skin, this slot already holds one, or the component is
        // inactive.
        if ( !CurrentSkin.Assigned && isActiveAndEnabled && !assigned ) {
            AssignCurrentSkin();
            return true;
        }
        return false;
    }
    public bool Cancel() {
        if ( assigned ) {
            FreeCurrentSkin();
            return true;
        }
        return false;
    }
    void AssignCurrentSkin() {
        assigned = true;
        CurrentSkin.Assigned = true;
        playerConfig.toasterSkin = CurrentSkin;
        playerConfig.team = CurrentSkin.team;
    }
    void FreeCurrentSkin() {
        assigned = false;
        // Clears the skin but leaves playerConfig.team as it was.
        CurrentSkin.Assigned = false;
        playerConfig.toasterSkin = null;
    }
    void ProcessNavigation() {
        // Crossing ±0.7 moves one step per push, and the stick must come back inside ±0.7 to
        // reset. The reset also happens while assigned, but moves do not.
        if ( navInput.x > 0.7f && lastMove != Direction.Right && !assigned ) {
            lastMove = Direction.Right;
            NextCharacter();
        } else if (navInput.x < -0.7f && lastMove != Direction.Left && !assigned ) {
            lastMove = Direction.Left;
            PreviousCharacter();
        } else if ( !(navInput.x > 0.7f || navInput.x < -0.7f) ) {
            lastMove = null;
        }
    }
    void NextCharacter() {
        currSkinID ++;
        // Wraps around both ways: past the last skin goes to 0, and before 0 goes to the last.
        if ( currSkinID >= skinList.Count ) currSkinID = 0;
        view.rightArrowBump.Bump();
    }
    void PreviousCharacter() {
        currSkinID --;
        if ( currSkinID < 0) currSkinID = skinList.Count - 1;
        view.leftArrowBump.Bump();
    }
}

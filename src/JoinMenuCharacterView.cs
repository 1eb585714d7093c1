/*
 * Serializable view of one join slot rather than a component: its owner calls UpdateView every
 * frame and OnDisable when disabled. Each frame it writes the name texts, dims skins claimed by
 * someone else and toggles the submit, arrow and ready elements. Comparing against lastskin and
 * lastAssigned limits the model spawn, locker interior, door sounds and bumps to frames where the
 * skin or ready state changed.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
[System.Serializable]
public class JoinMenuCharacterView {
    public JoinMenuLocker locker;

    public ToasterColor defaultColor;
    public Text nameBox;
    public Text lastNameBox;
    public TextMeshProUGUI aliasBox;
    public Image backgroundBox;
    public GameObject submitIcon;
    public TweenBetweenPoints cancelIcon;
    TweenAlphaCanvasGroup cancelAlpha;
    public SquashBump readyBump;
    public GameObject arrows;
    public GameObject ready;

    ToasterSkin lastskin;
    bool lastAssigned;

    public SquashBump leftArrowBump;
    public SquashBump rightArrowBump;
    public SquashBump bgBoxBump;
    public Animation flashAnim;
    public AudioSource mainSource;
    public JoinMenuAudioProfile audioProfile;

    public void UpdateView(ToasterSkin skin, bool assigned, GamePlayerConfig playerConfig) {
        nameBox.text = skin.firstName.ToUpper();
        lastNameBox.text = skin.lastName.ToUpper();
        aliasBox.text = "\"" + Localization.GetText(skin.aliasLocalized).ToUpper() + "\"";
        Color color = backgroundBox.color; 
        // Half alpha only when another player holds the skin; this player's own claim stays opaque
        // because its config points to the same skin.
        color.a = skin.Assigned && playerConfig.toasterSkin != skin ? 0.5f : 1;
        backgroundBox.color = color;
        submitIcon.SetActive( !assigned && !skin.Assigned );
        arrows.SetActive(!assigned);
        ready.SetActive(assigned);
        // lastskin updates only while joined, so the first frame after joining still counts as a
        // change and spawns the model.
        if ( skin != lastskin && playerConfig.joined ) {
            // Previous model destroyed.
            lastskin = skin;
            DestroyToasterModel();
            SpawnToasterModel(skin);
            DestroyInterior();
            if ( skin.lockerInterior != null ) {
                GameObject.Instantiate(skin.lockerInterior, locker.interiorContainer, false);
                locker.UpdateColor();
            }
            // DoorOpened is read before OpenDoor, so the first opening plays firstDoorOpen and
            // later skin changes play doorOpen.
            if ( locker.DoorOpened ) {
                if ( audioProfile.doorOpen != null ) mainSource.PlayOneShotFromSet(audioProfile.doorOpen);
            }
            else {
                if ( audioProfile.firstDoorOpen != null ) mainSource.PlayOneShotFromSet(audioProfile.firstDoorOpen);
            }
            locker.OpenDoor(true);
            bgBoxBump.Bump();
            locker.toasterSquash.StartSquashAnim();
        }
        if ( lastAssigned != assigned ) {
            lastAssigned = assigned;
            bgBoxBump.Bump();
            cancelIcon.SwitchToPoint(assigned ? 1 : 0);
            if ( assigned ) {
                readyBump.AppearWithBump(0.05f);
                // The canvas-group tween is fetched on first use and then cached.
                if (cancelAlpha == null) cancelAlpha = cancelIcon.gameObject.GetComponent<TweenAlphaCanvasGroup>();
                cancelAlpha.StartTween();
                flashAnim.Rewind();
                flashAnim.Play();
                if ( audioProfile.ready != null ) mainSource.PlayOneShotFromSet(audioProfile.ready);
            }
            else if ( audioProfile.cancelReady != null ) mainSource.PlayOneShotFromSet(audioProfile.cancelReady);
        }
    }
    public void OnDisable() {
        DestroyToasterModel();
        if ( locker.DoorOpened && audioProfile.doorClose != null ) mainSource.PlayOneShotFromSet(audioProfile.doorClose);
        locker.CloseDoor();
        // Clearing lastskin makes the next joined UpdateView spawn the model again after
        // re-enabling.
        lastskin = null;
    }
    void SpawnToasterModel(ToasterSkin skin) {
        GameObject spawnObject = GameObject.Instantiate(
            skin.skinModel.gameObject,
            this.locker.toasterContainer,
            false
        );
        spawnObject.GetComponent<ToasterColorSet>().SetColor(defaultColor);
    }
    void DestroyToasterModel() {
        // Destroy previously spawned character
        if ( locker.toasterContainer == null ) return;
        // Children are walked from the last index down to the first.
        for (int i = this.locker.toasterContainer.transform.childCount - 1; i >= 0; i--) {
            MonoBehaviour.Destroy(this.locker.toasterContainer.transform.GetChild(i).gameObject);
        }
    }
    void DestroyInterior() {
        if ( locker.interiorContainer == null ) return;
        for (int i = this.locker.interiorContainer.transform.childCount - 1; i >= 0; i--) {
            MonoBehaviour.Destroy(this.locker.interiorContainer.transform.GetChild(i).gameObject);
        }
    }
}

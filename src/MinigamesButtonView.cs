/*
 * Redraws a minigame button every frame from its info asset and colour profile, so changing
 * unlocked or isNew on the asset shows at once. Unlocked games show the title, description, logo
 * and play button. Locked games show the lock icon and the unknown text instead.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class MinigamesButtonView : MonoBehaviour {
    [Header("Infos File")]
    public MinigamesInfoFile infoFile;
    public MinigamesButtonColorProfile lookProfile;

    //= View Elements =//
    [Header("View")]
    public Button button;
    public GameObject newTag;
    public Image background;
    public Image playButton;
    public TextMeshProUGUI title;
    public TextMeshProUGUI subtitle;
    public TextMeshProUGUI unkownText;
    public Image logo;

    //= Update =//
    private void Update() {
        UpdateView(infoFile, lookProfile);
    }

    //= Methods =//
    // Here, we match all the colors, name, and description to the minigame info, the view, and the color profile (look)
    private void UpdateView(MinigamesInfoFile game, MinigamesButtonColorProfile look) {
        // The new tag needs the game to be unlocked, so a locked game marked as new shows no tag.
        newTag.SetActive(game.unlocked && game.isNew);
        background.color = game.unlocked ? look.unlockedBackground : look.lockedBackground;
        logo.color = game.unlocked ? look.unlockedLogo : look.lockedLogo;
        logo.sprite = game.unlocked ? game.logo : look.lockIcon;

        title.gameObject.SetActive(game.unlocked);
        title.text = game.unlocked ? game.title : " ";

        subtitle.gameObject.SetActive(game.unlocked);
        subtitle.text = game.unlocked ? game.playerDescript : " ";

        unkownText.gameObject.SetActive(!game.unlocked);
        playButton.gameObject.SetActive(game.unlocked);
    }
}

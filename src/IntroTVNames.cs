/*
 * Fills intro name labels for the joined players of one team. Configs are scanned in array order,
 * so the first matching player goes into both layouts and the second into the two-player layout's
 * second slot. Only one container is then left visible.
 */
using UnityEngine;
using TMPro;

public class IntroTVNames : MonoBehaviour {
    public GamePlayerConfig[] configs;
    public PlayerTeam team;

    [Header("2P Names")]
    public GameObject names2pContainer;
    public TextMeshProUGUI name2p1;
    public TextMeshProUGUI nickname2p1;
    public TextMeshProUGUI name2p2;
    public TextMeshProUGUI nickname2p2;

    [Header("1P Names")]
    public GameObject names1pContainer;
    public TextMeshProUGUI name1p;
    public TextMeshProUGUI nickname1p;

    private void Start() {
        int numberOfPlayers = 0;

        foreach(GamePlayerConfig c in configs) {
            if(c.team == team && c.joined) {
                numberOfPlayers++;

                // The first player is written to both the single and two-player layouts, so either
                // layout is ready once the count is known.
                if(numberOfPlayers == 1) {
                    name1p.text = c.toasterSkin.firstName + " " + c.toasterSkin.lastName;
                    nickname1p.text = Localization.GetText(c.toasterSkin.aliasLocalized);
                    name2p1.text = c.toasterSkin.firstName + " " + c.toasterSkin.lastName;
                    nickname2p1.text = Localization.GetText(c.toasterSkin.aliasLocalized);
                } else if(numberOfPlayers == 2) {
                    name2p2.text = c.toasterSkin.firstName + " " + c.toasterSkin.lastName;
                    nickname2p2.text = Localization.GetText(c.toasterSkin.aliasLocalized);
                }
            }
        }

        // A third or later player is still counted but never shown; with zero players both
        // containers are hidden.
        names2pContainer.SetActive(numberOfPlayers >= 2);
        names1pContainer.SetActive(numberOfPlayers == 1);
    }


}

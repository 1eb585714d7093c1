/*
 * A credits menu that reads input from every Rewired player each frame. Submit turns a page
 * forward. Cancel turns back one page, or loads the configured scene when at page 0 or below.
 */
using Rewired;
using UnityEngine;

public class Credits : Menu
{
    public string scene = "Menu Start";
    public CreditPagesTurn bookTurn;
    void Update()
    {
        for (int i = 0; i < ReInput.players.playerCount; i++)
        {
            Player player = ReInput.players.GetPlayer(i);
            if (player.GetButtonDown(MyInputs.MenuCancel))
            {
                if (bookTurn.currentPage <= 0) Back();
                else bookTurn.TurnPage(-1);
            }
            if (player.GetButtonDown(MyInputs.MenuSubmit))
            {
                bookTurn.TurnPage(1);     
            }
        }
    }

    public void Back()
    {
        SceneST.LoadScene(scene);
    }
}

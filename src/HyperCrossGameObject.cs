/*
 * Passes one game to its icon, name and install button: assigning game hands it to each wired
 * child, whose own setter then refreshes it; unassigned children are skipped.
 */
using RensaVia.CrossPromotion;
using UnityEngine;

public class HyperCrossGameObject : MonoBehaviour
{
    HyperGame _game;

    public HyperCrossGameIcon storeIcon;
    public HyperCrossGameName gameName;
    public HyperCrossInstallButton installButton;

    public HyperGame game
    {
        get
        {
            return _game;
        }
        set
        {
            _game = value;
            Refresh();
        }
    }

    public void Refresh()
    {
        if (storeIcon != null)
        {
            storeIcon.game = game;
        }
        if (gameName != null)
        {
            gameName.game = game;
        }
        if (installButton != null)
        {
            installButton.game = game;
        }
    }
}

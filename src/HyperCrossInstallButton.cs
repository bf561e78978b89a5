/*
 * Turns the attached Button into an install link for a promoted game: assigning game or button
 * rebinds the click to open the game's Android store link, on every platform. Without a game,
 * Refresh leaves existing listeners as they are.
 */
using RensaVia.CrossPromotion;
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Button))]
public class HyperCrossInstallButton : MonoBehaviour
{
    private Button _button;
    public Button button
    {
        get
        {
            if (_button == null)
            {
                _button = GetComponent<Button>();
            }
            return _button;
        }
        set
        {
            _button = value;
            Refresh();
        }
    }

    private HyperGame _game;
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

    void Awake()
    {
        Refresh();
    }

    public void Refresh()
    {
        if (game == null)
        {
            return;
        }

        // Clearing first keeps a single handler however often Refresh runs.
        button.onClick.RemoveAllListeners();
        button.onClick.AddListener(() => {
            InstallGame();
        });
    }

    public void InstallGame()
    {
        Application.OpenURL(game.androidLink);
    }
}

/*
 * Writes a promoted game's name into a Text on the same object whenever game or text is assigned,
 * or on Awake if a game is already set; with no game the text is left as it is.
 */
using RensaVia.CrossPromotion;
using UnityEngine;
using UnityEngine.UI;

public class HyperCrossGameName : MonoBehaviour
{
    private Text _text;

    public Text text
    {
        get
        {
            if (_text == null)
            {
                _text = GetComponent<Text>();
            }
            return _text;
        }
        set
        {
            _text = value;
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
        text.text = game.name;
    }
}

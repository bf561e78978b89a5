/*
 * Shows a promoted game's store icon on the attached Image. Assigning game or image calls Refresh,
 * which returns without a game and otherwise downloads the icon URL in a coroutine, replacing the
 * sprite when that download succeeds. SetPicture can instead load a Sprite from a Resources path,
 * but Refresh always asks for the download.
 */
using RensaVia.CrossPromotion;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Image))]
public class HyperCrossGameIcon : MonoBehaviour
{
    private Image _image;

    public Image image
    {
        get
        {
            if (_image == null)
            {
                _image = GetComponent<Image>();
            }
            return _image;
        }
        set
        {
            _image = value;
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
        SetPicture(game.storeIcon, true);

    }

    public void SetPicture(string path, bool isExternal)
    {
        if (!isExternal)
        {
            Sprite sprite = Resources.Load(path, typeof(Sprite)) as Sprite;
            image.sprite = sprite;
        }
        else
        {
            StartCoroutine(DownloadImg(path));
        }
    }

    IEnumerator DownloadImg(string url)
    {
        // Starts at 1×1; LoadImageIntoTexture resizes it to the image, and the sprite spans the
        // whole texture with a centered pivot.
        Texture2D texture = new Texture2D(1, 1);
        WWW www = new WWW(url);
        yield return www;
        // A failed download keeps the picture shown before.
        if (!string.IsNullOrEmpty(www.error))
        {
            yield break;
        }
        www.LoadImageIntoTexture(texture);
        Sprite sprite = Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), new Vector2(0.5f, 0.5f));
        image.sprite = sprite;
    }
}

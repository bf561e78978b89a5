/*
 * Shows a promoted game's social image on the attached Image. Assigning game or image calls
 * Refresh, which does nothing without a game and otherwise starts a coroutine that downloads the
 * image URL and swaps in the sprite when it arrives. Each assignment starts its own download and
 * none is stopped, so the one finishing last sets the picture. When enabled without a game it
 * calls HyperCrossActions.instance, so that instance must exist by then.
 */
using RensaVia.CrossPromotion;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Image))]
public class HyperCrossGameBanner : MonoBehaviour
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

    void Awake() {
        Refresh();
    }

    void OnEnable ()
    {
        if(game == null)
        {
            HyperCrossActions.instance.Refresh();
        }
	}

    public void Refresh()
    {
        if (game == null)
        {
            return;
        }
        SetPicture(game.socialImage, true);
        Debug.Log("Refresh");
        Debug.Log(game.socialImage);

    }

    public void SetPicture(string path, bool isExternal) {
        if (!isExternal)
        {
            Sprite sprite = Resources.Load(path, typeof(Sprite)) as Sprite;
            image.sprite = sprite;
        } else
        {
            StartCoroutine(DownloadImg(path));
        }
    }

    IEnumerator DownloadImg(string url)
    {
        // Starts at 1×1; LoadImageIntoTexture resizes it to the download, so the sprite rect below
        // covers the real image size.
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

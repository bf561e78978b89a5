/*
 * Draws one habitat slot as either an axolotl or a locked placeholder. Show turns on the face and
 * swaper and applies the adult material for the given family and local ids. Hide turns them off
 * and puts LockedSprite in place.
 */
using UnityEngine;
using UnityEngine.UI;

public class HabitatAxolotl : MonoBehaviour
{

    public CanvasGroup group;

    public Sprite LockedSprite;

    public Image face;
    public SpriteSwaper swaper;

    Image _mainRenderer;
    /// <summary>
    /// Looks up the Image on first use and keeps it for later calls.
    /// </summary>
    public Image mainRenderer
    {
        get
        {
            return _mainRenderer == null ? _mainRenderer = GetComponent<Image>() : _mainRenderer;
        }
    }

    public void Show(int FamiltyID, int LocalID)
    {
        if(face != null)
            face.enabled = true;
        swaper.enabled = true;
        mainRenderer.material = Skinner.instance.GetRawAdultMaterial(FamiltyID, LocalID).main;
    }
    public void Hide()
    {
        if(face != null)
            face.enabled = false;
        if(swaper != null)
            swaper.enabled = false;
        mainRenderer.sprite = LockedSprite;
    }
}

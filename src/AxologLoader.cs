/*
 * Builds a paged picker of axolotl color variants: on enable it sorts every variant from Skinner
 * into unlocked and locked lists, shows one page of unlocked heads on the color buttons and marks
 * the current page with dot sprites. Moving forward or backward wraps PageID between 0 and
 * PageLimit, then redraws the buttons and the dots. Tapping a button resolves the variant on the
 * current page and copies its head, tail, body, limb, gill and emoji sprites into the preview
 * renderers.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class AxologLoader : MonoBehaviour
{
    public Image[] gillsIcons;
    public Image[] patternsIcons;
    public Image[] patternIconsBack;
    public Sprite[] patternDetails;
    public SpriteRenderer[] body;
    public SpriteRenderer[] gills;
    public Button[] colorButtons;
    public Image[] iconHeads;
    public Image[] lockedIcons;
    public Image emoji;
    /// <summary>
    /// Variant id chosen last by LoadAxolotlBody; it is kept across calls, so a tap that finds no
    /// match reuses it.
    /// </summary>
    private int skinID;

    [SerializeField]
    private Image[] dots;

    public int PageID;                

    public Sprite UnselectedSprite;  
    public Sprite SelectedSprite;    
    /// <summary>
    /// Highest page index, one page per dot, so 3 dots give pages 0 to 2.
    /// </summary>
    public int PageLimit
    {
        get
        {
            return (Mathf.FloorToInt(dots.Length - 1f));
        }
    }
    public List<AxolotlType> unlockedAxos;
    public List<AxolotlType> lockedAxos;

 
    private void OnEnable()
    {
        // Order matters: the lists are rebuilt before the page is drawn, since LoadMainPage reads
        // unlockedAxos.
        PageID = 0;
        FillUnlockedLists();
        DrawCircles();
        LoadMainPage(PageID);
    }

    private void FillUnlockedLists()
    {
        unlockedAxos.Clear();
        lockedAxos.Clear();
        // The position in Skinner.instance.axolotls is cast to eAxolType for the unlock check, so
        // that array has to follow the enum order.
        for (int i=0; i < Skinner.instance.axolotls.Length; i++)
        {
            if (ColorDataController.IsAdultColorUnlocked((eAxolType)i))
            {
                unlockedAxos.Add(Skinner.instance.axolotls[i]);
            }
            else
            {
                lockedAxos.Add(Skinner.instance.axolotls[i]);
            }
        }
    }
    private void LoadMainPage(int page)
    {
        // The offset comes from PageID, not the argument, and callers pass PageID so both agree.
        // With 6 buttons on page 1, button i shows unlockedAxos[6 + i]; with 8 unlocked, buttons 0
        // and 1 are live and buttons 2 to 5 are disabled, keeping their old head sprite.
        int pageIndex= PageID*colorButtons.Length;
        for (int i = 0; i < colorButtons.Length; i++)
        {
            if (i+pageIndex< unlockedAxos.Count)
            {
                colorButtons[i].interactable = true;
                iconHeads[i].sprite = unlockedAxos[i+pageIndex].head;
            }
            else
            {
                colorButtons[i].interactable = false;
            }
        }
    }
    /// <summary>
    /// buttonIndex is the index within the current page, and the page offset is added to it.
    /// </summary>
    public void LoadAxolotlBody(int buttonIndex)
    {
        // A match happens only when buttonIndex is below unlockedAxos.Count, and the variant then
        // read is unlockedAxos[buttonIndex + pageIndex].
        int pageIndex = PageID * colorButtons.Length;
        for(int i = 0; i < unlockedAxos.Count; i++)
        {
            if (i == buttonIndex)
            {
                skinID = unlockedAxos[i+pageIndex].iD;
                break;
                
            }
            
        }
        
        for(int i = 0; i < body.Length; i++)
        {
            body[0].sprite = Skinner.instance.GetSpecificAxolotl((eAxolType)skinID).head;
            body[1].sprite = Skinner.instance.GetSpecificAxolotl((eAxolType)skinID).tail;
            body[2].sprite = Skinner.instance.GetSpecificAxolotl((eAxolType)skinID).body;
            body[3].sprite = Skinner.instance.GetSpecificAxolotl((eAxolType)skinID).limbs;
            body[4].sprite = Skinner.instance.GetSpecificAxolotl((eAxolType)skinID).limbs;
            body[5].sprite = Skinner.instance.GetSpecificAxolotl((eAxolType)skinID).limbs;
            body[6].sprite = Skinner.instance.GetSpecificAxolotl((eAxolType)skinID).limbs;
        }
        for (int i = 0; i < gills.Length; i++)
        {
            gills[i].sprite = Skinner.instance.GetSpecificAxolotl((eAxolType)skinID).mainGills;
        }

        emoji.sprite=Skinner.instance.GetSpecificAxolotl((eAxolType)skinID).emoji;
        emoji.color = Skinner.instance.GetSpecificAxolotl((eAxolType)skinID).bodyColor;
    }

    public void MovePagesForward()
    {
       
        MoveNextPage();
        DrawCircles();
    }

    public void MovePagesBackward()
    {
        
        MovePreviousPage();
        DrawCircles();
    }

    public void DrawCircles()
    {
        for (int i = 0; i < dots.Length; i++)
        {
            if (i == PageID)
            {

                dots[i].sprite = SelectedSprite;
            }
            else
            {
                dots[i].sprite = UnselectedSprite;
            }
        }
    }
    public void MoveNextPage()
    {
        PageID++;
        if (PageID > PageLimit)
        {
            PageID = 0;
        }
        LoadMainPage(PageID);
    }
    public void MovePreviousPage()
    {
        PageID--;
        if (PageID < 0)
        {
            PageID = PageLimit;
        }
        LoadMainPage(PageID);
    }
}

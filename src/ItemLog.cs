/*
 * Drives the item log screen. On enable it draws the main page for the current room and shows one
 * dot per page. The current page's dot is highlighted after every page move, and selecting an
 * unlocked slot shows its sprite and description.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class ItemLog : MonoBehaviour {


	public static ItemLog instance;

    
	public ItemPage mainPage;

    public Sprite UnselectedSprite;
    public Sprite SelectedSprite;

   
	[SerializeField]
	Image[] dots;

    public Image selectedRenderer;
    public TextMeshProUGUI selectedDescription;


    public void OnEnable()
    {
		// Only the first enabled log becomes the static instance.
		if (ItemLog.instance == null) ItemLog.instance = this;
		mainPage.DrawItemsOnPage(ItemController.CurrentRoom);
		DrawCircles();
		for (int i = 0; i < dots.Length; i++)
		{
			// Dots with an index above the last page index are hidden.
			if (i > mainPage.PageLimit)
			{
				dots[i].gameObject.SetActive(false);
			}
			else
			{
                dots[i].gameObject.SetActive(true);
            }
		}
    }


	public void MovePagesForward()
	{
		mainPage.MoveNextPage();
		DrawCircles();
	}

	public void MovePagesBackward()
	{
		mainPage.MovePreviousPage();
		DrawCircles();
	}



	public void DrawCircles()
	{
		for(int i = 0; i < dots.Length; i++)
		{
			if (i == mainPage.PageID)
			{
				dots[i].sprite = SelectedSprite;
			}
			else
			{
				dots[i].sprite = UnselectedSprite;
			}
		}
	}

    public void SelectItem(ItemSlot slot)
    {
        if (ItemController.isItemUnlocked(slot.itemID, 0))
        {
            selectedRenderer.sprite = slot.display.sprite;
            selectedDescription.text = LanguageWizard.GetItemDescription(slot.itemID, 0);
        }
    }

}

/*
 * Central singleton for the game UI: it keeps references to book pages, menus, buttons and audio
 * snapshots and switches them on and off. The book and shop openers first close every book page so
 * only the requested one is shown, and they set the money display and main UI to match the book
 * state. Other methods toggle groups of activity buttons, swap between the lower buttons and the
 * minigame canvas, and scale the ad popup.
 */
using TMPro;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.UI;
/// <summary>
/// Handles all canvas appearance and disappearance
/// </summary>
public class CanvasManager : MonoBehaviour
{

	public static CanvasManager instance;

	public GameObject uppperButtons;
	public TextMeshProUGUI header;

	public GameObject bookMenu;
    public Animator bookAnimator;
	public GameObject moneysUI;
	public GameObject index;

	public GameObject habitatUI;
	public GameObject hats;

	public GameObject shop;
	public GameObject axolog;
	public GameObject settings;

    public BFDNewItem BfdNewItem;
    public BFD_Chest BfdChest;

    public GameObject itemsLog;

    public SerpentPath snakePath;

    public GameObject dailyReward;

    public GameObject bookButton;
    public Button realBookButton;

    public GameObject chestArea;

    public GameObject axologIndex;
    public GameObject axologPage;
    public GameObject mainUI;
    public GameObject foodMenu;
    public GameObject funMenu;
    public GameObject mainGame;
    public Button loveButton;
    public Button foodButton;
    public Button sleepButton;
    public Button playButton;
    public Button evoButton;

    public GameObject minigameButton;
    public GameObject treasureHuntButton;
    public GameObject partyButton;

    public GameObject Shop;

    public GameObject gemChestSlotPopup;
    public GameObject stickerTutorialPopup;

    public GameObject fullchestPoup;

    public GameObject LowerButtons;
    public GameObject minigameCanvas;

    public GameObject adPopUp;

    public AudioMixerSnapshot openBook;
    public AudioMixerSnapshot closeBook;
    private void Awake()
	{
		// The first instance wins; later copies do not replace it.
		if (instance == null)
		{
			instance = this;
		}
	}

	public void OpenBook(bool status)
	{
		// Closing the pages first leaves only the index visible when the book opens.
		CloseAllBookPages();
		
		bookMenu.SetActive(status);
		if (status)
		{
			index.SetActive(true);
			moneysUI.SetActive(false);
            mainUI.SetActive(false);
		}
		else
		{
			index.SetActive(false);
			moneysUI.SetActive(true);
            mainUI.SetActive(true);
		}

        // The openBook snapshot is applied whichever way status goes; only the main tutorial skips
        // it.
        if (!TutorialManager.OnMainTutorial)
            openBook.TransitionTo(0.01f);
    }

    public void CloseBook(bool status)
    {
        bookMenu.SetActive(status);
        if (status)
        { 
            mainUI.SetActive(false);
            moneysUI.SetActive(false);
        }
        else
        {
            mainUI.SetActive(true);
            moneysUI.SetActive(true);
        }

        // Unlike OpenBook, this leaves the page objects as they are and applies the snapshot even
        // during the main tutorial.
        closeBook.TransitionTo(0.01f);
    }

	public void OpenShop()
	{
		CloseAllBookPages();
		ChangeHeadetText("Shop");
		bookMenu.SetActive(true);
        // Shop is a separate field from shop, which CloseAllBookPages turned off just above; the
        // main UI is left unchanged.
        Shop.gameObject.SetActive(true);
		moneysUI.SetActive(false);
	}

	public void ChangeHeadetText(string text)
	{
		header.text = text;
	}

	public void OpenAxolog()
	{
		CloseAllBookPages();
		axolog.SetActive(true);
		ChangeHeadetText("Axolog");
		axologIndex.SetActive(true);
		axologPage.SetActive(false);
	}

	public void CloseAllBookPages()
	{
        // Only index is null-checked, so the other page references must be assigned.
        if (index != null)
            index.SetActive(false);
		habitatUI.SetActive(false);
		hats.SetActive(false);
		shop.SetActive(false);
		axolog.SetActive(false);
		settings.SetActive(false);
        snakePath.gameObject.SetActive(false);
        itemsLog.SetActive(false);
	}

    public void FeedButton()
    {
        foodMenu.SetActive(false);
        // The food button's interactable state is left as it was; only love and sleep are
        // re-enabled, and the camera stops following.
        loveButton.interactable = true;
        sleepButton.interactable = true;
        CameraDrag.instance.DisableFollow();
    }

    public void InteractableButtons(bool status)
    {
        loveButton.interactable = status;
        foodButton.interactable = status;
        sleepButton.interactable = status;

    }

    public void SetActiveButtons(bool status)
    {
        loveButton.gameObject.SetActive(status);
        foodButton.gameObject.SetActive(status);
        sleepButton.gameObject.SetActive(status);
    }

    public void EnableMenus(bool status)
    {
    }

    public void HideMenuEvo(bool status)
    {
        SetActiveButtons(status);
        uppperButtons.SetActive(status);
        EnableActivitiesUI(status);
    }

    public void HideAllMenu(bool status)
    {
        mainUI.SetActive(status);
    }

    public void MinigameUI(bool status)
    {
        LowerButtons.SetActive(status);
        if(status)
        {
            // The minigame canvas always takes the opposite state of the lower buttons and the
            // book button.
            minigameCanvas.SetActive(false);
        }
        else
        {
            minigameCanvas.SetActive(true);
        }

        bookButton.SetActive(status);

    }

    public void EnableActivitiesUI(bool status)
    {
        partyButton.SetActive(status);
        treasureHuntButton.SetActive(status);
    }

    public void DissapearAdPopup(Vector3 size)
    {
        if(adPopUp != null)
        {
            // Only the scale changes, so passing Vector3.zero shrinks the popup out of view.
            adPopUp.transform.localScale = size;
        }
    }

}

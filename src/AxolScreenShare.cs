/*
 * Captures a screenshot, shares it through SocialShareState with a randomly chosen localized
 * message, and pays a coin reward when the share sheet closes. TakeRectScreenshot first rearranges
 * the scene: it hides and shows objects, fades canvases and shows the logo. It then asks
 * ScreenTaker for a capture. The capture callback ImageTaken starts a coroutine that picks the
 * text and opens the share sheet. coinReward is shared state: it is set just before sharing and
 * read later by the reward callbacks.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class AxolScreenShare : MonoBehaviour
{
    /// <summary>
    /// Set in Awake, so it points at the most recently awoken instance.
    /// </summary>
    public static AxolScreenShare instance; //CLASS INSTANCE

    //HIDDER
    public GameObject[] goToHide;
    public GameObject[] goToShow;

    public CanvasGroup[] canvasToHide;

    public RectTransform screeenShotArea;
    public CanvasGroup toDisableAtEnd;

    public GameObject logo;

    /// <summary>
    /// Zero until ImageTakenCo sets it to 50; GiveReward reads it afterwards.
    /// </summary>
    private int coinReward;
    public Camera screenshotCamera;

    public string toShare = "what a cute axolochi  ≽(♥ ᴗ ♥)≼";

    /// <summary>
    /// Five localized message rows; one is picked at random for each share.
    /// </summary>
    private Google2u.Game.rowIds[] shareMessage = { Google2u.Game.rowIds.ShareMessage_0, Google2u.Game.rowIds.ShareMessage_1, Google2u.Game.rowIds.ShareMessage_2, Google2u.Game.rowIds.ShareMessage_3, Google2u.Game.rowIds.ShareMessage_4 };

    RenderTexture roomCameraTexture;

    private void Awake()
    {
        instance = this;
    }

    public void TakeRectScreenshot()
    {
        for (int i = 0; i < goToHide.Length; i++)
        {
            if (goToHide[i] != null)
            {
                goToHide[i].SetActive(false);
            }
        }

        for (int i = 0; i < goToShow.Length; i++)
        {
            if (goToShow[i] != null)
            {
                goToShow[i].SetActive(true);
            }
        }

        // Setting alpha to 0 and interactable to false hides these canvases from the capture while
        // their objects stay active.
        for (int i = 0; i < canvasToHide.Length; i++)
        {
            if (canvasToHide[i] != null)
            {
                canvasToHide[i].alpha = 0;
                canvasToHide[i].interactable = false;
            }
        }
        logo.SetActive(true);
        // Captures screeenShotArea as seen by Camera.main; ImageTaken receives the resulting
        // texture.
        ScreenTaker.instance.CaptureRect(screeenShotArea, ImageTaken, TextureFormat.RGB24, Camera.main);
    }

    public void TakeScreenshot()
    {
        ScreenTaker.instance.CaptureScreen(ImageTaken, TextureFormat.RGB24);
    }

    public void TakeFullRoomScreenShot()
    {

    }

    void FullRoomImageTaken()
    {
    }


    void ImageTaken(Texture2D screenshot)
    {
        StartCoroutine(ImageTakenCo(screenshot));
    }

    IEnumerator ImageTakenCo(Texture2D screenshot)
    {
        // Defers the share flow by one frame after the capture callback.
        yield return null;

        coinReward = 50;

        // Random.Range with ints excludes the upper bound, so the index runs from 0 to 4.
        toShare = LanguageWizard.GetGameText(shareMessage[Random.Range(0, shareMessage.Length)]);

        // GiveReward is passed as the end callback, so the coins are granted when SocialShareState
        // finishes the share.
        SocialShareState.ShareMedia(toShare, screenshot, toDisableAtEnd, GiveReward);
    }

    void GiveReward()
    {
        Debug.LogWarning("NEED TO ANIMATE DE SPAWN PARTICLES!!!");
        Inventory.AddCoins(coinReward);
    }

    void TriggerCoinsToGemsReward()
    {
        // With coinReward at 50 this adds 45 coins.
        Inventory.AddCoins(coinReward - 5);
    }

    void AddSingleCoin()
    {
        Inventory.AddCoins(1);
    }
}

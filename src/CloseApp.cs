/*
 * Maps the Escape key, which Unity also reports for the Android back button, to leaving the
 * current screen. Panels are checked in a fixed order and only the first active one is handled per
 * press: book screens go through OpenBook or OpenAxolog, the food menu ends through
 * HungerBehaviour, pop-ups are hidden, and with none of them open the application quits.
 */
using UnityEngine;

public class CloseApp : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
			{
            // When several panels are active at once, the earlier check wins.
            if (CanvasManager.instance.index.activeInHierarchy)
            {
                CanvasManager.instance.OpenBook(false);
            }
            else if (CanvasManager.instance.habitatUI.activeInHierarchy)
            {
                CanvasManager.instance.OpenBook(false);
            }
            else if (CanvasManager.instance.shop.activeInHierarchy)
            {
                // From here on OpenBook gets true, while the index and habitat screens above pass
                // false.
                CanvasManager.instance.OpenBook(true);
            }
            else if (CanvasManager.instance.axologIndex.activeInHierarchy)
            {
                CanvasManager.instance.OpenBook(true);
            }
            else if (CanvasManager.instance.axologPage.activeInHierarchy)
            {
                CanvasManager.instance.OpenAxolog();
            }
            else if (CanvasManager.instance.settings.activeInHierarchy)
            {
                CanvasManager.instance.OpenBook(true);
            }
            else if (CanvasManager.instance.itemsLog.activeInHierarchy)
            {
                CanvasManager.instance.OpenBook(true);
            }
            else if (CanvasManager.instance.foodMenu.activeInHierarchy)
            {
                HungerBehaviour.instance.Finish();
            }
            else if (CanvasManager.instance.gemChestSlotPopup.activeInHierarchy)
            {
                CanvasManager.instance.gemChestSlotPopup.SetActive(false);
            }
            else if (CanvasManager.instance.stickerTutorialPopup.activeInHierarchy)
            {
                CanvasManager.instance.stickerTutorialPopup.SetActive(false);
            }
            else if (CanvasManager.instance.fullchestPoup.activeInHierarchy)
            {
                CanvasManager.instance.fullchestPoup.SetActive(false);
            }
            else
            {
                // Reached only when none of the listed panels is active.
                Application.Quit();
            }
        }

    }
}

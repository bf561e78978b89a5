/*
 * Displays a found item with its sprite and localized description and remembers its id under
 * LastItemID. It pays out coins through particle callbacks and, on exit, sets the world item
 * routine flag again and reinitializes the world.
 */
using Google2u;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class BFD_Chest : MonoBehaviour
{
    [SerializeField]
    private Image itemImage;
    [SerializeField]
    private TextMeshProUGUI itemDescription;

    public WorldItemsManager itemsWorldManagerRef;

    public void TriggerBFD(int ItemID)
    {
        itemImage.sprite = ItemController.GetSprite(ItemID);
        gameObject.SetActive(true);
        itemDescription.text = LanguageWizard.GetItemDescription(ItemID);
        PlayerPrefs.SetInt("LastItemID", ItemID);
    }

    public void GiveReward()
    {

        WorldItemsManager.startBFDShowItemRoutine = false;

        // Spawns 13 coin particles. One callback grants 100 coins the first time, flagged by
        // Tutorial_Coins, and 10 to 14 after that, since Random.Range excludes its int maximum;
        // the other callback adds 1 coin.
        ParticleManager.instance.SpawnBunch(13, itemImage.transform.position, ParticleManager.instance.ParticleSprites[4], eParticleTarget.coins,Color.white, 0.1f,
            () => { if (!PlayerPrefs.HasKey("Tutorial_Coins")) { Inventory.AddCoins(100); PlayerPrefs.SetInt("Tutorial_Coins", 1); } else{ Inventory.AddCoins(UnityEngine.Random.Range(10, 15)); } },
        () => { Inventory.AddCoins(1); }, null);
    }

    public void ExitBFD()
    {
        gameObject.SetActive(false);
        WorldItemsManager.startBFDShowItemRoutine = true;
        itemsWorldManagerRef.InitializeWorld();
    }

    public void ShareScreen()
    {
        AxolScreenShare.instance.TakeScreenshot();
    }
}

/*
 * Runs the trip that brings back a chest. Travel refuses to start while ChestController reports
 * full slots. Otherwise it disables the buttons, makes the camera follow the pet, sends the pet 30
 * units up and resets the energy value to 0. On arrival the pet is brought back down to camera
 * height carrying a visible chest, and the chest interaction starts. RedeemChest flies the chest
 * sprite to a free slot, and the delivery callback schedules that slot's unlock time, calls Finish
 * and re-enables the buttons. SpawnRandomUnlockedSticker spawns a coin or map sticker near the
 * pet.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class TravelBehaviour : MonoBehaviour {

    public static TravelBehaviour instance;
    public bool isTraveling;
    public PetBehaviour pet;
    public Image fill;
    public Button[] buttons;
    public Transform travelTarget;
    /// <summary>
    /// Minutes until a delivered chest unlocks, indexed by the persisted ChestScheduleCount. It has
    /// 14 entries.
    /// </summary>
    int[] ChestTimes = new int[] { 1, 3, 5, 5, 6, 7, 10, 12, 15, 18, 20, 25, 30, 35};

    public UnityEvent OnTriggerTravelEvent;
    public UnityEvent OnFinishTravelEvent;
    /// <summary>
    /// Travel energy, kept between 0 and 100 and mirrored in the fill image.
    /// </summary>
    public float value = 0;
    public int subTutorialStep;
    public float sleepGain = 1f;
    public float sleepTick = 36f;
    public bool CarriesChest;
    /// <summary>
    /// Limits map stickers to 5 for the lifetime of this component; it is not persisted.
    /// </summary>
    int SpawnedMaps = 0;

    void Start() {
        instance = this;
        UpdateEnergyFill();     
    }

    void UpdateEnergyFill(){
        // InverseLerp clamps, so 40 gives a fill of 0.4 and values outside 0–100 give 0 or 1.
        fill.fillAmount = Mathf.InverseLerp(0, 100, value);
    }

    public void Trigger() {
        if (!isTraveling) {
            if(!ChestController.AreChestsFull()) {
                Travel();
                if (OnTriggerTravelEvent != null) OnTriggerTravelEvent.Invoke();
            } else {
                Debug.Log("Oh no! No Chests avaiable");
            }            
        }
    }

    public void SpawnRandomUnlockedSticker() {
        eSticker sticker = eSticker.Coin;

        // A map is chosen only when the log tutorial key exists, energy is below 100, fewer than 5
        // maps have spawned and chest slots remain; otherwise a coin is used.
        if (PlayerPrefs.HasKey(TutorialManager.axologTutorialKey) && instance.value < 100 && SpawnedMaps < 5 && !ChestController.AreChestsFull()) {
            SpawnedMaps++;
            sticker = eSticker.Map;
        }
            Debug.Log(sticker.ToString());

        // Each axis offset is at least 1.6 in magnitude, with a random sign, so the sticker never
        // lands within 1.6 units of the pet on either axis.
        float xOffset = UnityEngine.Random.Range(1.6f, 5f);
        float yOffset = UnityEngine.Random.Range(1.6f, 3f);
        xOffset *= UnityEngine.Random.Range(0, 100) < 50 ? 1 : -1;
        yOffset *= UnityEngine.Random.Range(0, 100) < 50 ? 1 : -1;

        StickerController.instance.TrySpawnSticker(sticker, 
            new Vector3(PetBehaviour.instance.transform.position.x + xOffset, 
            PetBehaviour.instance.transform.position.y + yOffset, 
            PetBehaviour.instance.transform.position.z), 
            PetBehaviour.instance.transform.position, 
            StickerController.instance.GetSprite(sticker));
    }

    public void AddTravelEnergy(int Amount) {
        // Any total that would reach or pass 100 is stored as exactly 100.
        if ((value + Amount) < 100) {
            value += Amount;
        } else {
            value = 100;
        }
        UpdateEnergyFill();
    }

    public void Finish() {
        if (OnFinishTravelEvent != null) {
            OnFinishTravelEvent.Invoke();
        }
        isTraveling = false;
        StopAllCoroutines();
    }

    void ChangePos() {
        PetBehaviour.newPos = travelTarget.position;            
        isTraveling = true;
    }

    public void Travel() {
        if(!ChestController.AreChestsFull()) {
            for (int a = 0; a < buttons.Length; a++) {
                buttons[a].interactable = false;
            }            
            isTraveling = true;
            CameraDrag.instance.EnableFollow();
            // At 0.015 per fixed update, the climb takes 67 steps.
            PetBehaviour.instance.CallTargetMovement(new Vector3(PetBehaviour.instance.transform.position.x, PetBehaviour.instance.transform.position.y + 30f, PetBehaviour.instance.transform.position.z), 0.015f, OnTargetFound);
            
            value = 0;
            UpdateEnergyFill();
        } else {
            Debug.Log("OH no slots are full!");
        }
        
    }

    void OnTargetFound() {
        // At 0.005 per step, the descent takes 200 fixed updates before the chest interaction
        // starts.
        PetBehaviour.instance.CallTargetMovement(new Vector3(PetBehaviour.instance.transform.position.x, Camera.main.transform.position.y, PetBehaviour.instance.transform.position.z), 0.005f, OnWaitForChest);
        PetBehaviour.instance.Chest.EnableVisual(null);
    }

    void OnWaitForChest() {
        CarriesChest = true;
        PetBehaviour.instance.Chest.TriggerChestInteraction();
    }

    public void RedeemChest() {
        if(CarriesChest) {
            // Clearing CarriesChest stops repeated calls from sending more chests.
            ParticleManager.instance.SpawnParticle(PetBehaviour.instance.transform.position, new Vector3(0.6f,0.6f,0.6f), PetBehaviour.instance.Chest.chestRenderer.sprite, ChestController.GetFreeChestSlot().transform, OnChestDeliver);
            CarriesChest = false;
        }
        
    }

    void OnChestDeliver() {

        int chestTimeValue = 5;

        // A missing key reads as 0, so the first chest takes 1 minute. If the stored count is 2,
        // the chest takes 5 minutes and the count becomes 3.
        if(PlayerPrefs.GetInt("ChestScheduleCount") < ChestTimes.Length) {
            chestTimeValue = ChestTimes[PlayerPrefs.GetInt("ChestScheduleCount")];
            PlayerPrefs.SetInt("ChestScheduleCount", PlayerPrefs.GetInt("ChestScheduleCount") + 1);
        } else {
            // Integer Random.Range excludes 35, so this gives 30 to 34 minutes.
            chestTimeValue = UnityEngine.Random.Range(30, 35);
        }

        // The slot is looked up again here, and the unlock time is UnbiasedTime's current time
        // plus the chosen minutes.
        ChestController.SetChest(ChestController.GetFreeChestSlot().id, eChestTypes.Normal, ItemController.GetRandomItem(), UnbiasedTime.Instance.Now().AddMinutes(chestTimeValue));
        
        Finish();
        for (int a = 0; a < buttons.Length; a++) {
            buttons[a].interactable = true;
        }
    }
}

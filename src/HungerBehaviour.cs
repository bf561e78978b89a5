/*
 * Opens and closes the feeding activity. Trigger closes the love and clean activities once the
 * tutorial key exists, fires its event, swaps in the food hint during the main tutorial, centers
 * the pet and plays "No" when hunger is already 100 or more. Finish lets the mini-game menu open
 * again; outside the main tutorial it hides the food menu, and inside it shows the foods again.
 */
using UnityEngine;
using UnityEngine.Events;
public class HungerBehaviour : MonoBehaviour
{
    public static HungerBehaviour instance;
    public static float hungerValue { get { return AxolotlStats.GetStat(eAxolotlStat.FOOD); } set { AxolotlStats.SetStat(eAxolotlStat.FOOD, value); } }
 
	public GameObject menu;
    public UnityEvent onTriggerHungerEvent;
    public UnityEvent onFinishHungerEvent;
    public GameObject[] foods;
    public GameObject food;

    /// <summary>
    /// The parameter hides the menu field. When the menu is already active, Finish hides
    /// CanvasManager's foodMenu rather than the passed object.
    /// </summary>
    public void EnableUI(GameObject menu)
    {
        if(menu.activeInHierarchy)
        {
            Finish();
        }
        else
        {
            menu.SetActive(true);
        }
    }

    void Start ()
    {
        if(instance == null)
            instance = this;
    }
    
    public void Trigger()
    {
        MiniGameMenu.canOpen = false;
        if (PlayerPrefs.HasKey(TutorialManager.firstTutorialKey))
        {
            LoveBehaviour.instance.Finish();
            CleanBehaviour.instance.Finish();
        }
        if (onTriggerHungerEvent != null)
            onTriggerHungerEvent.Invoke();
        if (TutorialManager.OnMainTutorial)
        {
            FirstTutorial.instance.tutorialHand.SetActive(false);
            FirstTutorial.instance.foodHand.SetActive(true);
            // The foods are hidden during the main tutorial, and Finish shows them again there.
            for (int i = 0; i < foods.Length; i++)
            {
                foods[i].SetActive(false);
            }
        }
        PetBehaviour.instance.CallCenterAxolotl();
        if (hungerValue >= 100f)
        {
            SpriteController.instance.ChangeAnimationTo("No");
        }
    }

    public void Finish()
    {
        MiniGameMenu.lastTick = Time.time + 1;
        MiniGameMenu.canOpen = true;
        
        if (!TutorialManager.OnMainTutorial)
        {
            if (onFinishHungerEvent != null)
                onFinishHungerEvent.Invoke();
            CanvasManager.instance.foodMenu.SetActive(false);
        }
        else
        {
            for (int i = 0; i < foods.Length; i++)
            {
                foods[i].SetActive(true);
            }
        }
    }
}

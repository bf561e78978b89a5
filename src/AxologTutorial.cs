/*
 * Runs a two-step tutorial popup: the first NextTutorial call shows the popup and starts the gills
 * text animation, handing NextTutorial back as a callback, and the second hides the popup and
 * stores "DONE" under the tutorial key. Later calls do nothing.
 */
using UnityEngine;
using TMPro;

public class AxologTutorial : MonoBehaviour
{

    public static AxologTutorial instance;

    private int currentStep;

    public GameObject popUp;

    public TextMeshProUGUI tutorialTextPop;
    public AnimatedGameText animText;
   
    private void Start()
    {
        instance = this;
    }

    public void NextTutorial()
    {
        currentStep++;
        
        if (currentStep <= 1)
        {
            FirstStep();
        }
        else if (currentStep == 2)
        {
            SecondStep();
        }

        
    }

    private void FirstStep()
    {
       
        popUp.SetActive(true);
        animText.TriggerAnimation(Google2u.Game.rowIds.tutorial_gills, null, NextTutorial);


    }


    private void SecondStep()
    {
        popUp.SetActive(false);

        PlayerPrefs.SetString(TutorialManager.axologTutorialKey, "DONE");
    }
}

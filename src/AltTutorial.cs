/*
 * Runs the book tutorial once the first tutorial's flag exists and this tutorial's flag does not.
 * Each NextStep call advances a counter that selects a text row and an image. The fifth step saves
 * the done flag and restores the normal book UI.
 */
using UnityEngine;
using UnityEngine.UI;
using Google2u;

public class AltTutorial : MonoBehaviour
{

    public GameObject bookTutorial;
    public GameObject upperBookUI;
    public GameObject bookmarks;
    public GameObject axolog;
    int currentStep;

    public Image iconography;
    public TMPro.TextMeshProUGUI tutorialText;

    public Sprite[] tutorialImages;

    /// <summary>
    /// If FIRST_TUTORIAL_ is not saved, nothing is toggled and the objects keep their current
    /// state.
    /// </summary>
    private void OnEnable()
    {
        //Comprueba que el primer tutorial ha sido realizado
        if (PlayerPrefs.HasKey("FIRST_TUTORIAL_"))
        {
            //Si el primer tutorial ha sido realizado y el tutorial del libro no se ha realizado activa el tutorial de nuevo
            if (!PlayerPrefs.HasKey("ALT_BOOK_TUTORIAL_")) {
                upperBookUI.SetActive(false);
                bookTutorial.SetActive(true);
                axolog.SetActive(false);
                FirstStep();

            } 
            //Si el tutorial del libro ha sido raelizado desactiva el tutorial
            else
            {
                TurnOffBookTutorial();
            }

        }
    }

    void TurnOffBookTutorial()
    {
        upperBookUI.SetActive(true);
        bookTutorial.SetActive(false);
        axolog.SetActive(true);
    }
    public void NextStep()
    {
        // The counter is incremented before dispatching, so the first call shows step 1 and the
        // fourth call ends the tutorial; calls after that change nothing.
        currentStep++;

        if (currentStep <= 0)
            FirstStep();
        else if (currentStep == 1)
            SecondStep();
        else if (currentStep == 2)
            ThirdStep();
        else if (currentStep == 3)
            FourthStep();
        else if (currentStep == 4)
            FifthStep();
    }
    void FirstStep()
    {
        // The row index is 20 plus the step: step 0 reads row 20 (tutorial_book_1) and sprite 0,
        // and step 3 reads row 23 and sprite 3, so tutorialImages needs at least four entries.
        tutorialText.text = Google2u.Game.Instance.Rows[(int)Google2u.Game.rowIds.tutorial_book_1 + currentStep]._EN;
        iconography.sprite = tutorialImages[currentStep];

    }

    void SecondStep()
    {
        tutorialText.text = Google2u.Game.Instance.Rows[(int)Google2u.Game.rowIds.tutorial_book_1 + currentStep]._EN;
        iconography.sprite = tutorialImages[currentStep];

    }

    void ThirdStep()
    {
        tutorialText.text = Google2u.Game.Instance.Rows[(int)Google2u.Game.rowIds.tutorial_book_1 + currentStep]._EN;
        iconography.sprite = tutorialImages[currentStep];
    }

    void FourthStep()
    {
        tutorialText.text = Google2u.Game.Instance.Rows[(int)Google2u.Game.rowIds.tutorial_book_1 + currentStep]._EN;
        iconography.sprite = tutorialImages[currentStep];
    }

    void FifthStep()
    {
        PlayerPrefs.SetString("ALT_BOOK_TUTORIAL_", "DONE");
        TurnOffBookTutorial();
    }
  
}

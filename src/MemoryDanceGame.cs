/*
 * Runs a memory dance round by drawing a random direction sequence and playing it back as rotated
 * arrows while the pet dances. It then scores the player's swipes against that sequence. StartGame
 * builds the sequence and starts StartDanceArrows, which subscribes CheckInputDirection to the
 * swipe event only after playback ends. Every fifth swipe unsubscribes and starts a new round, and
 * correct swipes feed AddStreak toward a coin sticker.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class MemoryDanceGame : MonoBehaviour
{
    //ARRAYS IMAGENES DE LAS FLECHAS
    public RectTransform[] arrowImages;
    public Image[] arrowFillImages;
    public List<eDirections> currentRound;
    public int stepNumber;
    public TextMeshProUGUI swipeText;
    private Animator textAnimator;
    public InputManager inpManagerRef;
    public Color rightColor;
    public Color wrongColor;
    public Sprite wrongSprite;
    public Sprite rightSprite;
    private bool adReset;
    /// <summary>
    /// Static, so the count toward the next coin is shared by all instances and survives the game
    /// being disabled and re-enabled.
    /// </summary>
    private static int coinProgress = 0;
    /// <summary>
    /// Index of the next step the player must swipe.
    /// </summary>
    private int stepIndex;
    public Image fill;

    private void OnEnable()
    {
        if (textAnimator == null)
        {
            textAnimator = swipeText.GetComponent<Animator>();
        }
        StartGame();
    }

    private void StartGame()
    {
        SetGameSpace();
        SetRound();
        StartCoroutine(StartDanceArrows());
    }

    private void SetGameSpace()
    {
        CanvasManager.instance.bookButton.SetActive(false);
        CanvasManager.instance.LowerButtons.SetActive(false);
        if (CanvasManager.instance.adPopUp.activeInHierarchy)
        {
            CanvasManager.instance.DissapearAdPopup(Vector3.zero);
            adReset = true;
        }
        PetBehaviour.instance.CallCenterAxolotl(null);
        MiniGameMenu.canOpen = false;
        CameraDrag.Locked = true;
    }

    public enum eDirections
    {
        //TENIENDO EN CUENTA QUE LOS ENUM EMPIEZAN EN 0
        // 0 = arriba , 1 = derecha, 2 = abajo, 3 = izquierda
        Up, Right, Down, Left
    }

    private void SetRound()
    {
        currentRound.Clear();
        stepIndex = 0;
        SetCurrentRoundDirections();
    }

    private void SetCurrentRoundDirections()
    {
        int dir;
        for (int i = 0; i < stepNumber; i++)
        {
            // GetNames gives 4 and the int Range upper bound is exclusive, so dir is 0 to 3;
            // directions may repeat.
            dir = Random.Range(0, System.Enum.GetNames(typeof(eDirections)).Length);
            currentRound.Add((eDirections)dir);
        }
    }

    IEnumerator StartDanceArrows()
    {
        yield return new WaitForSeconds(0.5f);
        for (int i = 0; i < arrowImages.Length; i++)
        {
            arrowImages[i].gameObject.SetActive(false);
            arrowFillImages[i].sprite = rightSprite;
        }

        textAnimator.SetTrigger("Enter");
        swipeText.text = "REMEMBER!";

        yield return new WaitForSeconds(1.55f);

        textAnimator.SetTrigger("Exit");

        // Arrows stay visible as they appear, one per second. With stepNumber 5 the coroutine
        // takes 0.5 + 1.55 + 5 + 1.5 + 1 = 9.55 seconds before input is accepted.
        for (int i = 0; i < currentRound.Count; i++)
        {
            arrowImages[i].gameObject.SetActive(true);
            // The animation state name comes from the enum name, such as DanceLeft.
            SpriteController.instance.ChangeAnimationTo("Dance" + currentRound[i]);
            // Rotations about Z are measured from the Up pose: Left 90, Down 180 and Right 270
            // degrees.
            switch (currentRound[i])
            {
                case eDirections.Down:
                    arrowImages[i].localRotation = Quaternion.Euler(new Vector3(0f, 0f, 180f));
                    break;
                case eDirections.Left:
                    arrowImages[i].localRotation = Quaternion.Euler(new Vector3(0f, 0f, 90f));
                    break;
                case eDirections.Right:
                    arrowImages[i].localRotation = Quaternion.Euler(new Vector3(0f, 0f, 270f));
                    break;
                case eDirections.Up:
                    arrowImages[i].localRotation = Quaternion.Euler(new Vector3(0f, 0f, 0f));
                    break;
            }
            yield return new WaitForSeconds(1f);
        }

        yield return new WaitForSeconds(1.5f);
        for (int z = 0; z < currentRound.Count; z++)
        {
            arrowImages[z].gameObject.SetActive(false);
        }

        textAnimator.SetTrigger("Enter");
        swipeText.text = "SWIPE!";

        yield return new WaitForSeconds(1f);

        textAnimator.SetTrigger("Exit");

        // Subscribing only here keeps swipes made during playback from being scored.
        inpManagerRef.fourDirections += CheckInputDirection;
    }

    private void CheckInputDirection(eSwipeDirection value)
    {
        if (stepIndex < 6)
        {
            StopCoroutine(StartDanceArrows());
            arrowImages[stepIndex].gameObject.SetActive(true);
            // Compared by name, so eSwipeDirection values must be spelled exactly like Up, Right,
            // Down and Left.
            if (value.ToString() == currentRound[stepIndex].ToString())
            {
                arrowFillImages[stepIndex].sprite = rightSprite;
                SpriteController.instance.ChangeAnimationTo("Celebrate");
                AddStreak();
            }
            else
            {
                arrowFillImages[stepIndex].sprite = wrongSprite;
                SpriteController.instance.ChangeAnimationTo("Shock");
            }
            stepIndex++;
            // Five swipes end a round whatever stepNumber is, so currentRound needs at least five
            // entries. Unsubscribing first stops the next StartGame from adding a second handler.
            if (stepIndex >= 5)
            {
                inpManagerRef.fourDirections -= CheckInputDirection;
                StartGame();
            }
        }
    }

    void AddStreak()
    {
        // A wrong swipe never resets coinProgress, so this counts correct swipes, not consecutive
        // ones. Trace: the first four correct swipes call UpdateBar(0..3) and leave coinProgress
        // at 4. The fifth pays a coin sticker, and UpdateBar(5) falls to the default case, which
        // empties the bar.
        if (coinProgress >= 4)
        {
            coinProgress = 0;
            fill.fillAmount = 0;
            Inventory.SpawnCoinSticker();
            UpdateBar(5);
        }
        else
        {
            UpdateBar(coinProgress);
            coinProgress++;
        }
    }

    void UpdateBar(int value)
    {
        switch (value)
        {
            case 0:
                fill.fillAmount = 0.16f;
                break;
            case 1:
                fill.fillAmount = 0.368f;
                break;
            case 2:
                fill.fillAmount = 0.577f;
                break;
            case 3:
                fill.fillAmount = 0.784f;
                break;
            case 4:
                fill.fillAmount = 1;
                break;
            default:
                fill.fillAmount = 0;
                break;
        }
    }

    /// <summary>
    /// Undoes SetGameSpace and runs from OnDisable; StopAllCoroutines halts any playback still in
    /// progress.
    /// </summary>
    private void EndGame()
    {
        CanvasManager.instance.DissapearAdPopup(Vector3.one);
        CanvasManager.instance.bookButton.SetActive(true);
        CanvasManager.instance.LowerButtons.SetActive(true);
        adReset = false;
        MiniGameMenu.canOpen = true;
        CameraDrag.Locked = false;
        StopAllCoroutines();
    }

    private void OnDisable()
    {
        inpManagerRef.fourDirections -= CheckInputDirection;
        EndGame();
    }
}

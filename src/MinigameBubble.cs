/*
 * Switches the scene into and out of minigame mode. OnPointerClick centres the pet and shows the
 * minigame beside it, then hides menus and UI, locks the camera and blocks Pearltle from opening.
 * FinishGame reverses each of these and lets the pet move again. The static onPlay flag tells
 * other code which mode is active.
 */
using UnityEngine;

public class MinigameBubble : MonoBehaviour {

    public static MinigameBubble instance;
    public GameObject miniGame;
    public MiniGameMenu miniGameMenu;
    public static bool onPlay = false;

    private void Start()
    {
        instance = this;
    }

    public void OnPointerClick()
    {
        PetBehaviour.instance.CallCenterAxolotl(null);
        miniGame.SetActive(true);
        // Only x changes: the minigame sits 0.5 units right of the pet and keeps its own height
        // and depth.
        miniGame.transform.position = new Vector3(PetBehaviour.instance.gameObject.transform.position.x + 0.5f, miniGame.transform.position.y, miniGame.transform.position.z);
        onPlay = true;
        miniGameMenu.GetComponent<Animator>().SetBool("Exit", false);
        CanvasManager.instance.MinigameUI(false);

        miniGameMenu.gameObject.SetActive(false);

        CameraDrag.Locked = true;

        CanvasManager.instance.uppperButtons.SetActive(false);
        CanvasManager.instance.EnableActivitiesUI(false);
        Pearltle.canOpen = false;
    }

    public void FinishGame()
    {
        miniGame.SetActive(false);
        onPlay = false;
        CanvasManager.instance.MinigameUI(true);
        PetBehaviour.instance.ResumeMoving();

        miniGameMenu.gameObject.SetActive(true);

        CameraDrag.Locked = false;
        CanvasManager.instance.EnableActivitiesUI(true);
        CanvasManager.instance.uppperButtons.SetActive(true);
        Pearltle.canOpen = true;

    }
}

/*
 * Opens a menu through Animator parameters and closes it after three seconds or on the next call.
 * The static canOpen flag, shared with the close coroutine, tells the two calls apart, and only
 * one close coroutine runs at a time.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MiniGameMenu : MonoBehaviour {
    public static MiniGameMenu instance;
    public static float lastTick;
    
    public static bool canOpen = true;
    private IEnumerator closeCoroutine;
    
    private void Start() {
        instance = this;
    }
    
    public void OpenMenu() {
        // When Time.time has not passed lastTick, the menu is closed instead of opened, even if
        // canOpen is true.
        if (canOpen && lastTick < Time.time) {
            if (!MinigameBubble.onPlay) {
				GetComponent<Animator>().SetBool("Exit", false);
                gameObject.GetComponent<Animator>().SetTrigger("Enter");
                PetBehaviour.instance.CallCenterAxolotl(null);
                canOpen = false;
                // Stopping a previous timer keeps an older coroutine from closing the newly opened
                // menu early.
                if (closeCoroutine != null) {
                    StopCoroutine(closeCoroutine);
                }   
                closeCoroutine = CloseCircleMenu();
                StartCoroutine(closeCoroutine);
            }
        } else {
            if (closeCoroutine != null) {
                StopCoroutine(closeCoroutine);
            }
            GetComponent<Animator>().SetBool("Exit", true);
            canOpen = true;
        }
    }
    
    public IEnumerator CloseCircleMenu() {
		yield return new WaitForSeconds(3f);
		canOpen = true;
		GetComponent<Animator>().SetBool("Exit", true);
        StopCoroutine(closeCoroutine);

    }

    public void AddOpenMenu() {
        if (!TutorialManager.OnMainTutorial) {
            OpenMenu();
        }
    }
}

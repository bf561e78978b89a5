/*
 * Fades a canvas group out and back in and gates a tap action. Hid fades it to transparent, and
 * two seconds later FinishBFD may run once. Show unlocks camera dragging, stops camera following,
 * and fades back to opaque before deactivating the object.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class HidCanvas : MonoBehaviour
{
    public CanvasGroup canvas;
    bool canTap = false;
    public void Hid()
    {
        StartCoroutine(LowerAlpha());
    }
    /// <summary>
    /// Lowers alpha by 0.1 every 0.1 seconds, so from 1 it takes about ten steps, roughly one
    /// second, before the two-second wait.
    /// </summary>
    IEnumerator LowerAlpha()
    {
        while(canvas.alpha>0)
        {
            canvas.alpha -= 0.1f;
            yield return new WaitForSeconds(0.1f);
        }
        yield return new WaitForSeconds(2);
        canTap = true;
    }
    public void Show()
    {
        CameraDrag.Locked = false;
        CameraDrag.instance.followTarget = false;
        StartCoroutine(UpperAlpha());        
    }
    IEnumerator UpperAlpha()
    {
		yield return new WaitForSeconds(1);
		while (canvas.alpha<1)
        {
            canvas.alpha += 0.2f;
            yield return new WaitForSeconds(0.05f);
        }
		this.gameObject.SetActive(false);
    }
    public void ShareScreen()
    {
        AxolScreenShare.instance.TakeScreenshot();
    }
    public void FinishBFD()
    {
        if(canTap)
        {
            GetComponent<Animator>().SetTrigger("Exit");
            CameraDrag.Locked = false;
			PetBehaviour.instance.ResumeMoving ();
            canTap = false;
        }
    }
    IEnumerator WaitWalk()
    {
        yield return new WaitForSeconds(1);
    }
    public void DisableBFD()
    {
        gameObject.SetActive(false);
    }
}

/*
 * Places the showerhead and manages the dirt sprites for the baby, child and adult ages. The
 * showerhead is kept at world y 14.16, starting 2.3 units left of CleanBehaviour and then
 * following the mouse's x. TurnOnDirt shows or hides one age's sprite set. TurnOnDirtSlowly shows
 * that set at zero alpha and fades it in. Dirt lowers every sprite's alpha by cleanValue per call,
 * starts the wash animation on the first call, and hides sprites that reach zero alpha.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ShowerheadBehaviour : MonoBehaviour {

    public Transform showerhead;

    public SpriteRenderer[] babyDirt;
    public SpriteRenderer[] childDirt;
    public SpriteRenderer[] adultDirt;

    /// <summary>
    /// Alpha removed per Dirt call; at 0.1, a fully opaque sprite is hidden after ten calls.
    /// </summary>
    public float cleanValue = 0.1f;
    public Sprite water;
    private float cleanTime = 0.1f;

    /// <summary>
    /// Static and set only by Dirt, so the wash animation is started once until something else
    /// clears the flag.
    /// </summary>
    static public bool isCleaning = false;

    public bool isCleaned;
    float fadeProgress;

    float lastTriggerClean;

    public void GetStartShowerPos() {
        // Only the converted z is used; x and y are set directly.
        Vector3 pos = Camera.main.ScreenToWorldPoint(new Vector3(0, 14.16f, Camera.main.nearClipPlane + 4.7f));

        showerhead.position = new Vector3(CleanBehaviour.instance.gameObject.transform.position.x - 2.3f, 14.16f, pos.z);
    }

    public void GetShowerPos() {
        // The 14.16 passed to ScreenToWorldPoint is a screen y. Its converted y is discarded and
        // the world y is fixed at 14.16.
        Vector3 pos = Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, 14.16f, Camera.main.nearClipPlane + 4.7f));

        showerhead.position = new Vector3(pos.x, 14.16f, pos.z);
    }

    /// <summary>
    /// Ages other than baby, child and adult, such as EGG, match no case and change nothing.
    /// </summary>
    public void TurnOnDirt(eAxolotlAge age, bool status) {
        switch (age) {
            case eAxolotlAge.BABY:
                ActivateSpriteArray(babyDirt, status);
                break;
            case eAxolotlAge.CHILD:
                ActivateSpriteArray(childDirt, status);
                break;
            case eAxolotlAge.ADULT:
                ActivateSpriteArray(adultDirt, status);
                break;
        }
    }

    public void TurnOnDirtSlowly(eAxolotlAge age) {
        // Reset here so the new fade runs its full 20 steps.
        fadeProgress = 0f;
        switch (age) {
            case eAxolotlAge.BABY:
                TurnOnDirt(eAxolotlAge.BABY, true);
                SetAplhaZero(babyDirt);
                ActivateSpriteArraySlowly(babyDirt);
                break;
            case eAxolotlAge.CHILD:
                TurnOnDirt(eAxolotlAge.CHILD, true);
                SetAplhaZero(childDirt);
                ActivateSpriteArraySlowly(childDirt);
                break;
            case eAxolotlAge.ADULT:
                TurnOnDirt(eAxolotlAge.ADULT,true);
                SetAplhaZero(adultDirt);
                ActivateSpriteArraySlowly(adultDirt);
                break;
        }
    }

    void ActivateSpriteArraySlowly(SpriteRenderer[] array) {
        StartCoroutine(DirtAlpha(array));
    }

    /// <summary>
    /// fadeProgress is shared, so a second fade started during the first ends both early.
    /// </summary>
    IEnumerator DirtAlpha(SpriteRenderer[] array) {
        // Alpha rises 0.05 every 0.1 s, so starting from zero it reaches about 1 after roughly 2
        // s.
        while (fadeProgress < 1) {
            for (int a = 0; a < array.Length; a++) {
                array[a].color = new Color(array[a].color.r, array[a].color.g, array[a].color.b, array[a].color.a + 0.05f);
            }
            fadeProgress = fadeProgress + 0.05f;
            yield return new WaitForSeconds(0.1f);
        }
    }

    void SetAplhaZero(SpriteRenderer[] array) {
        for (int a = 0; a < array.Length; a++) {
            array[a].color = new Color(array[a].color.r, array[a].color.g, array[a].color.b, 0);
        }

    }
    void ActivateSpriteArray(SpriteRenderer[] array, bool status) {
        for (int a = 0; a < array.Length; a++) {
            array[a].gameObject.SetActive(status);
        }
    }

    public void Dirt(SpriteRenderer[] array) {

        for (int a = 0; a < array.Length; a++) {
            array[a].color = new Color(array[a].color.r, array[a].color.g, array[a].color.b, array[a].color.a - cleanValue);
            if (!isCleaning) {
                SpriteController.instance.ChangeAnimationTo("Wash", true);
                isCleaning = true;
                lastTriggerClean = Time.time + cleanTime;
            }
            // isCleaned is overwritten for each sprite, so it ends up reflecting only the last
            // element. An empty array leaves it unchanged.
            if (array[a].color.a <= 0) {
                array[a].gameObject.SetActive(false);
                isCleaned = true;
            } else {
                isCleaned = false;
            }
        }
    }
}

/*
 * Runs a lane-catching minigame: a coroutine throws pooled BallMinigame_CatchItem objects toward
 * random lanes while screen taps step a catcher and the pet between lanes. The static lineID and
 * lastEat are shared with the items, which compare their lane with lineID to decide a catch and
 * stamp lastEat when one lands. OnEnable resets that shared state and restarts the throwing loop,
 * and OnDisable hides the basket and unlocks the camera again.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class BallMinigame : MonoBehaviour
{
    public AnimationCurve moveCurve;
    public static int lineID;
    public float minItemTime;
    public float maxItemTime;
    public BallMinigame_CatchItem[] items;
    int lastItem = 0;
    IEnumerator runMinigame;
    public Transform shootingPivot;
    public Transform[] finalPositions;
    public Transform catcher;
    public GameObject basket;
    bool canplay = false;
    int spriteID = 0;
    public static float lastEat;

    void OnEnable()
    {
        lastItem = 0;
        lineID = 1;
        lastEat = -5f;
        for (int i = 0; i < items.Length; ++i)
        {
            items[i].gameObject.SetActive(false);
        }

        if (runMinigame != null)
        {
            StopCoroutine(runMinigame);
        }

        runMinigame = Run();
        StartCoroutine(runMinigame);
        basket.SetActive(true);
    }

    IEnumerator Run()
    {
        canplay = false;
        yield return new WaitForSeconds(1f);
        CameraDrag.Locked = true;
        transform.position = new Vector3(PetBehaviour.instance.gameObject.transform.position.x + 0.5f, transform.position.y, transform.position.z);
        canplay = true;
        while (true)
        {
            // The player's own lane is skipped by shifting one lane over with wraparound: with
            // three lanes and lineID 1 a roll of 1 becomes 2, and with lineID 2 a roll of 2
            // becomes 0.
            int randomLane = Random.Range(0, finalPositions.Length);
            if (randomLane == lineID)
            {
                randomLane = (randomLane + 1) % finalPositions.Length;
            }
            // Items are reused round robin, so with 3 items the fourth throw relaunches item 0
            // from wherever it is.
            items[lastItem % items.Length].Launch(shootingPivot.position, finalPositions[randomLane].position, randomLane);
            lastItem++;
            yield return new WaitForSeconds(Random.Range(minItemTime, maxItemTime) - 0.5f);
        }
    }

    void OnDisable()
    {
        basket.SetActive(false);
        CameraDrag.Locked = false;
    }

    void Update()
    {
        if (!canplay)
        {
            return;
        }

        if (Input.GetMouseButtonDown(0))
        {
            if (Input.mousePosition.x < Screen.width / 2)
            {
                Move(-1);
            }
            else
            {
                Move(1);
            }
        }
        // For 0.5 s after a catch spriteID is held at 2; otherwise it flips between 0 and 1 every
        // quarter second, e.g. at Time.time 3.3, 13 % 2 gives 1.
        if (lastEat + 0.5f > Time.time)
        {
            if (spriteID != 2)
            {
                spriteID = 2;
            }
        }
        else
        {
            if (spriteID != ((int)(Time.time * 4) % (2)))
            {
                spriteID = (int)(Time.time * 4) % (2);
            }
        }
    }

    void Move(int direction)
    {
        // Refuses to step past lane 2 or below lane 0, then also clamps to the lane array.
        if ((lineID == 2 && direction > 0) || (lineID == 0 && direction < 0))
        {
            return;
        }

        lineID += direction;
        lineID = Mathf.Clamp(lineID, 0, finalPositions.Length - 1);

        if (MoveTo != null) StopCoroutine(MoveTo);
        MoveTo = MoveNow(finalPositions[lineID].position.x);
        StartCoroutine(MoveTo);
    }
    IEnumerator MoveTo;

    IEnumerator MoveNow(float endX)
    {
        float startingX = catcher.position.x;
        float differenceX = endX - startingX;
        float length = 0f;

        catcher.position = new Vector3(endX, 0, PetBehaviour.instance.transform.position.z);
        PetBehaviour.instance.CallTargetMovement(catcher.position, 0.1f, null);
        yield return null;
    }

}

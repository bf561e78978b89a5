/*
 * Moves one thrown item from a start to an end point along separate x and y curves over a set
 * time, and counts it as caught when it crosses a height band in the lane the player holds.
 * Catches feed a counter shared by all items that fills a bar and pays out a coin sticker on every
 * fifth catch.
 */
using UnityEngine;
using UnityEngine.UI;

public class BallMinigame_CatchItem : MonoBehaviour
{
    bool hit;
    public AnimationCurve yCurve;
    public AnimationCurve xCurve;
    public float speed = 3f;
    float startTime;
    Vector3 startPos;
    Vector3 endPos;
    static int catchCount = 0;
    Vector3 difference;
    int lineID;
    public Image fill;
    public GameObject[] basketBalls;

    public void Launch(Vector3 positionStart, Vector3 positionEnd, int lane = 0)
    {
        transform.position = positionStart;
        gameObject.SetActive(true);
        hit = false;
        startPos = positionStart;
        endPos = positionEnd;
        difference = positionEnd - positionStart;
        startTime = Time.time;
        lineID = lane;
    }

    void Update()
    {
        // speed is the flight time in seconds: with speed 3, at 1.5 s both curves are read at 0.5
        // and scale the x and y offsets.
        transform.position = startPos + new Vector3(difference.x * xCurve.Evaluate((Time.time-startTime) / speed), difference.y * yCurve.Evaluate((Time.time - startTime) / speed), 0);
        if (Time.time - (startTime) >= speed)
        {
            gameObject.SetActive(false);
        }

        if (lineID == BallMinigame.lineID)
        {
            // A catch needs matching lanes and y strictly between -6 and -5.
            if (this.transform.position.y > -6)
            {
                if (this.transform.position.y < -5)
                {
                    gameObject.SetActive(false);
                    BallMinigame.lastEat = Time.time;
                    TappingBubbles();
                    transform.position = endPos;
                }
            }
        }
    }

    void TappingBubbles()
    {
        SpriteController.instance.ChangeAnimationTo("Bubble Pop");
        // Catches one to four fill the bar to 0.16, 0.368, 0.577 and 0.784; the fifth empties it,
        // resets the count and spawns the sticker.
        if (catchCount >= 4)
        {
            catchCount = 0;
            fill.fillAmount = 0f;
            Inventory.SpawnCoinSticker();
        }
        else
        {
            UpdateBar(catchCount);
            catchCount++;
        }
        for (int i = 0; i < basketBalls.Length; ++i)
        {
            // Shows one basket ball per counted catch, so all of them hide after a payout.
            basketBalls[i].SetActive(catchCount > i);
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
                fill.fillAmount = 1f;
                break;
            default:
                fill.fillAmount = 0;
                break;
        }
    }
}

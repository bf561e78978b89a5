/*
 * Drives a rising bubble or bomb that the player taps for the pet to pop. Each bubble climbs from
 * a random spot below the screen and recycles once past y 10; a tap freezes it and sends the pet
 * to it, and the pop is scored in TappingBubbles, handed to the pet's movement call as its
 * callback. Normal pops advance a shared counter that fills a bar and pays out a coin sticker on
 * every fifth pop, while a bomb empties the bar.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class Bubble : MonoBehaviour, IPointerDownHandler
{
    private float speed = 0.2f;
    private float padding = 0.4f;
    public bool isBomb;
    public Sprite[] bubbles;
    public Sprite popSprite, bombSprite;
    public Image fill;
    private bool canMove = true;
    static int popCount = 0;
    public float minSpeed = 0.1f, maxSpeed = 0.3f, minDelay = 1, maxDelay = 9;
    public static List<Bubble> bubblesList = new List<Bubble>();
    void Start()
    {
        bubblesList.Add(this);
        Debug.Log(bubblesList.Count);
    }

    void OnEnable()
    {
        InputManager.InitializeCorners();
        ResetPositionAndColor();
    }

    void Update()
    {
        if (canMove)
        {
            // Moves by speed units each frame, not each second.
            transform.Translate(new Vector3(0, speed, 0));
            if (transform.position.y > 10)
            {
                ResetPositionAndColor();
            }
        }
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        // Targets a point just under the bubble at the pet's depth; the bubble stays frozen until
        // ResetPositionAndColor runs again.
        Vector3 positionToGo = new Vector3(transform.position.x, transform.position.y - 0.0001f, PetBehaviour.instance.gameObject.transform.position.z);
        PopParticles();
        canMove = false;
        PetBehaviour.instance.CallTargetMovement(positionToGo, 0.03f,TappingBubbles);
        // Random.Range with ints excludes the top, so one of the clip values 18 to 23 plays.
        AudioManager.instance.PlaySound((eSoundClips)Random.Range(18, 24));
    }

    void TappingBubbles()
    {
        GetComponent<Animator>().SetTrigger("Pop");
        if (!isBomb)
        {
            SpriteController.instance.ChangeAnimationTo("Bubble Pop");
            if (popCount >= 4)
            {
                popCount = 0;
                fill.fillAmount = 0f;
                Inventory.SpawnCoinSticker();
                // Value 5 falls to the default case, leaving the bar empty after a payout.
                UpdateBar(5);
            }
            else
            {
                UpdateBar(popCount);
                popCount++;
            }
        }
        else
        {
            SpriteController.instance.ChangeAnimationTo("Shock");
            popCount = 0;
            fill.fillAmount = popCount;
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

    public void PopParticles()
    {
    }

    void ResetPositionAndColor()
    {
        canMove = true;
        var spriteIndex = Random.Range(0, bubbles.Length);
        if (!isBomb)
        {
            GetComponent<SpriteRenderer>().sprite = bubbles[spriteIndex];
        }
        else
        {
            GetComponent<SpriteRenderer>().sprite = bombSprite;
        }
        speed = Random.Range(minSpeed, maxSpeed);
        float x = Random.Range(-3.5f, 3.5f);
        // Larger delays start the bubble further down, so it shows up later: a delay of 9 puts it
        // at y -17.
        transform.localPosition = new Vector3(x, -8f - Random.Range(minDelay, maxDelay), -6);
    }

    public void ChangePopSprite()
    {
        GetComponent<SpriteRenderer>().sprite = popSprite;
    }
}

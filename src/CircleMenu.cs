/*
 * Fans a set of button objects out around the player in a staggered animation and folds them back
 * in. A click toggles the menu through OpenCircles; OpenMenu and CloseMenu each animate one button
 * and start the coroutine for the next, and the last button's coroutine sets isOpen and releases
 * the animation lock. A static list of menus opened at index 0 lets opening one menu close the
 * others.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using TMPro;
using UnityEngine.UI;


public class CircleMenu : MonoBehaviour, IPointerClickHandler
{
    /// <summary>
    /// Menus whose open animation has started; entries leave on CloseMenu(0) or when destroyed.
    /// </summary>
    private static List<CircleMenu> lastUsed = new List<CircleMenu>();

    public GameObject[] circles;
    [Space]
    public Transform player;
    [Space]
    

    bool isOpen = false;
    public float animLength = 0.5f;
    public float diffBetweenButtons = 0.2f;
    public float maxAngle = 360;
    public float angleOffset = 90;
    public int dir = -1;
    public Vector2 radius = new Vector2(1, 1);
    public Vector2 scaleLimits = new Vector2(0, 1);
    public Vector2 posOffset = new Vector2(0, 1);

    /// <summary>
    /// False while buttons animate; OpenCircles ignores clicks until the last button finishes.
    /// </summary>
    bool isAnimationReady = true;

    public void InitializeMenu(float animLength_,
                                        float diffBetweenButtons_,
                                        float maxAngle_,
                                        float angleOffset_,
                                        int dir_,
                                        Vector2 radius_,
                                        Vector2 scaleLimits_)
    {
        animLength = animLength_;
        diffBetweenButtons = diffBetweenButtons_;
        maxAngle = maxAngle_;
        angleOffset = angleOffset_;
        dir = dir_;
        radius = radius_;
        scaleLimits = scaleLimits_;
    }

    public IEnumerator OpenMenu(int index)
    {
        circles[index].SetActive(true);
        if (index == 0) lastUsed.Add(this);

        bool isNextOpen = false;

        isAnimationReady = false;
        for (float i = 0; i < animLength; i += Time.deltaTime)
        {
            float t = i / animLength;

            SetPositionAndScale(index, t);

            // The next button starts once this one's progress reaches diffBetweenButtons: with
            // animLength 0.5 and 0.2 it follows about 0.1 seconds later.
            if (!isNextOpen && t >= diffBetweenButtons && index + 1 < circles.Length)
            {
                StartCoroutine(OpenMenu(index + 1));
                isNextOpen = true;
            }
            
            yield return null;
        }
        SetPositionAndScale(index, 1);

        if (index == circles.Length - 1)
        {
            isAnimationReady = true;
            isOpen = true;
        }
    }

    public IEnumerator CloseMenu(int index)
    {
        if (index == 0) {
            lastUsed.Remove(this);
        }
            
        bool isNextClosed = false;

        isAnimationReady = false;
        // Progress runs down from 1, so t >= diffBetweenButtons holds on the first pass and each
        // next button begins closing in the same frame.
        for (float i = animLength; i >= 0; i -= Time.deltaTime)
        {
            float t = i / animLength;

            SetPositionAndScale(index, t);

            if (!isNextClosed && t >= diffBetweenButtons && index + 1 < circles.Length)
            {
                StartCoroutine(CloseMenu(index + 1));
                isNextClosed = true;
            }

            yield return null;
        }
        SetPositionAndScale(index, 1);

        if (index == circles.Length - 1)
        {
            isAnimationReady = true;
            isOpen = false;
        }

        circles[index].SetActive(false);
    }

    private void SetPositionAndScale(int index, float t)
    {
        // Buttons spread evenly over maxAngle degrees: 4 buttons with maxAngle 360 sit 120 degrees
        // apart, and at t = 1 button 2 lands at 240 + 90 * -1 = 150 degrees. Needs at least two
        // buttons, since the step divides by circles.Length - 1.
        float angle = (maxAngle / (circles.Length - 1) * index * t + angleOffset * dir) * Mathf.Deg2Rad;
        float scale = scaleLimits[0] + t * (scaleLimits[1] - scaleLimits[0]);
        // The radius is scaled by t, so buttons grow outward from the player plus posOffset; dir
        // also flips the y side.
        Vector3 pos = new Vector2(radius[0] * t * Mathf.Cos(angle) + player.position.x + posOffset[0],
                                         radius[1] * t * Mathf.Sin(angle) * dir + player.position.y + posOffset[1]);

        circles[index].transform.position = pos;
        circles[index].transform.localScale = new Vector3(scale, scale, scale);
    }

    void OnDestroy()
    {
        lastUsed.Remove(this);
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        OpenCircles();
    }

    public void OpenCircles()
    {
        if (isAnimationReady)
        {
            if (isOpen)
            {
                StartCoroutine(CloseMenu(0));
            }
            else
            {
                // Every other open menu starts closing before this one opens.
                if (lastUsed.Count > 0)
                {
                    for (int i = 0; i < lastUsed.Count; ++i)
                    {
                        if (lastUsed[i] != this)
                        {
                            StartCoroutine(lastUsed[i].CloseMenu(0));
                        }
                    }
                }

                StartCoroutine(OpenMenu(0));
            }
        }
    }
}

/*
 * Holds a scroll view, its content, left and right arrows and min and max limits, with MaxLimit 10
 * by default.
 */
using UnityEngine;
using UnityEngine.UI;

public class BrushSelector : MonoBehaviour
{
    public ScrollRect scroll;
    public Transform RectContent;
    public GameObject LeftArrow;
    public GameObject RightArrow;

    public float MinLimit;
    public float MaxLimit = 10f;

    public void SelectorMoved()
    {
    }
}

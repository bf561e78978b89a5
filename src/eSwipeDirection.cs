/*
 * Declares eight swipe directions, clockwise from Up, valued 0 through 7.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UnityEngine.Events;

public enum eSwipeDirection{
    Up,
    UpRight,
    Right,
    RightDown,
    Down,
    DownLeft,
    Left,
    LeftUp
}

/*
 * Shifts this object's local position once at Start, up or right by offsetVale[i], when the screen
 * exactly matches entry i of FixedScreenSizes in pixels. Other screen sizes are left untouched.
 */
using UnityEngine;

public class MoveBtnsIphoneX : MonoBehaviour
{
    Vector2[] FixedScreenSizes = {
    new Vector2(1125, 2436) //iphonex
  };

    public float[] offsetVale;
    public bool vertical = true;

    void Start()
    {
        for (int i = 0; i < FixedScreenSizes.Length; ++i)
        {
            if (Screen.width == FixedScreenSizes[i].x && Screen.height == FixedScreenSizes[i].y
                && i < offsetVale.Length)
            {
                transform.localPosition += (vertical? Vector3.up : Vector3.right) * offsetVale[i];
                return;
            }
        }
    }
}

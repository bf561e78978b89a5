/*
 * Space captures the assigned RectTransform's area and P captures the whole screen through
 * ScreenTaker.instance; both pass the resulting texture to PaintPicture, which makes it the main
 * texture of exampleMaterial.
 */
using UnityEngine;

public class ScreenTakerExample : MonoBehaviour
{

    public Material exampleMaterial;
    public RectTransform rect;

    private void Update()
    {

        if (Input.GetKeyDown(KeyCode.Space))
        {

            ScreenTaker.instance.CaptureRect(rect, PaintPicture);
            Debug.Log("Rect taken");
        }

        if (Input.GetKeyDown(KeyCode.P))
        {

            ScreenTaker.instance.CaptureScreen(PaintPicture);
            Debug.Log("screen taken");
        }

    }



    private void PaintPicture(Texture2D shotTexture)
    {
        exampleMaterial.mainTexture = shotTexture;
    }



}

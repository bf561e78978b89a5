/*
 * Covers the sprite with an opaque green texture sized from the object's world scale, then each
 * frame makes the pixel under the mouse fully transparent.
 */
using UnityEngine;

public class DirtyTank: MonoBehaviour {

    Texture2D mold;



    // Use this for initialization
    void Start () {

        // The scale is truncated, so a scale of 3.9 gives 3 pixels.
        mold = new Texture2D((int)this.transform.lossyScale.x, (int)this.transform.lossyScale.y, TextureFormat.RGBA32, false);

        for (int i = 0; i < mold.width; i++)
        {
            for (int j = 0; j < mold.height; j++)
            {
                mold.SetPixel(i, j, new Color(0f, 1f, 0f, 1f)); 
            }

        }


        mold.Apply();

        this.GetComponent<SpriteRenderer>().material.mainTexture = mold;

    }

    // Update is called once per frame
    void Update () {

        // The mouse's world point in the object's space, from -0.5 to 0.5 over the sprite, gives the
        // pixel under it.
        Vector3 local = this.transform.InverseTransformPoint(Camera.main.ScreenToWorldPoint(Input.mousePosition));
        int x = Mathf.FloorToInt((local.x + 0.5f) * mold.width), y = Mathf.FloorToInt((local.y + 0.5f) * mold.height);
        Color col = mold.GetPixel(x, y);
        mold.SetPixel(x, y, new Color(col.r, col.g, col.b, 0f));
        mold.Apply();

    }
}

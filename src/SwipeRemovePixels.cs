/*
 * Each frame assigns a new 128 by 128 texture, moves pointer to the mouse's world point scaled by
 * offset, and paints the pixel at those scaled coordinates with eraseColor.
 */
using UnityEngine;

public class SwipeRemovePixels : MonoBehaviour {
    public Color eraseColor;

    Color[] colors = new Color[3];
    Texture2D texture;
    public Transform pointer;
    public float offset;


    // Use this for initialization
    void Start()
    {
     }

    // Update is called once per frame
    void Update()
    {
        Destroy(texture);
        texture = new Texture2D(128, 128);
        this.GetComponent<SpriteRenderer>().material.mainTexture = texture;

        Vector3 mouseOnScreen = new Vector3(Input.mousePosition.x, Input.mousePosition.y, this.transform.position.z);
        Vector3 finalpoint = Camera.main.ScreenToWorldPoint(mouseOnScreen);

        pointer.position = new Vector3(finalpoint.x * offset, finalpoint.y * offset, pointer.position.z);

        // A world point of (1.5, 2.2) with offset 10 paints pixel (15, 22).
        texture.SetPixel((int)(finalpoint.x * offset), (int)(finalpoint.y * offset), eraseColor);
 
        texture.Apply();
    }
}

/*
 * On Start, creates a 2048 by 2048 texture, assigns it to the sprite renderer's material and fills
 * every pixel red.
 */
using UnityEngine;

public class SetPixelTest : MonoBehaviour {

    public SetPixelTest()
    {

    }
	// Use this for initialization
	void Start () {

        Texture2D texture = new Texture2D(2048, 2048);
        this.GetComponent<SpriteRenderer>().material.mainTexture = texture;

        for (int y = 0; y < texture.height; y++)
        {
            for (int x = 0; x < texture.width; x++)
            {
                Color color = ((x & y) != 0 ? Color.white : Color.gray);
                texture.SetPixel(x, y, Color.red);
            }
        }
        // A single Apply uploads all the SetPixel writes; until then the renderer shows the
        // unfilled texture.
        texture.Apply();
    }
	
	// Update is called once per frame
	void Update () {
	
	}
}

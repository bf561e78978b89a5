/*
 * Start blends up to three mip levels of the texture a third of the way toward cleanColor; Update
 * moves this object to where the pointer's ray crosses a camera-facing plane through it.
 */
using UnityEngine;

public class SwipeTrail : MonoBehaviour {

    public TrailRenderer trail;
    public Texture2D texture;
    public Color cleanColor;
	// Use this for initialization
	void Start () {

        Color[] colors = new Color[3];

        colors[0] = colors[1] = colors[2] = cleanColor;
        


        for (int i = Mathf.Min(3, texture.mipmapCount) - 1; i >= 0; i--)
        {
            Color[] pix = texture.GetPixels(i);
            for (int j = 0; j < pix.Length; j++)
            {
                pix[j] = Color.Lerp(pix[j], colors[i],0.33f);
            }
            texture.SetPixels(pix, i);
        }
        // Uploads the blended levels as they are, without rebuilding the mips from level 0.
        texture.Apply(false);


    }
	
    // Update is called once per frame
    void Update()
    {
        // The && binds first, so this holds when the first touch has just begun or whenever the
        // left mouse button is down.
        if (Input.touchCount > 0 && Input.GetTouch(0).phase == TouchPhase.Began || Input.GetMouseButton(0))
        {
            var plane = new Plane(Camera.main.transform.forward * -1, this.transform.position);
            var ray = Camera.main.ScreenPointToRay(Input.mousePosition);

            var distance = 0f;
            if (plane.Raycast(ray, out distance))
            {
                this.transform.position = ray.GetPoint(distance);
            }
        }
    }
    
}

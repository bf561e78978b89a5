/*
 * Each frame sets the liquid's height to fillAmount times fillsize, which Start sets to 0 and 3;
 * fillAmount 10 gives a height of 30.
 */
using UnityEngine;
using UnityEngine.UI;
public class NEwAbeBubble : MonoBehaviour {

    public float fillAmount;
    public float fillsize;
    public RectTransform liquid;

    // Use this for initialization
    void Start ()
    {
        fillAmount = 0;
        fillsize = 3;
    }
	
	// Update is called once per frame
	void Update ()
    {
        liquid.sizeDelta = new Vector2(liquid.sizeDelta.x, fillAmount * fillsize);
	}
}

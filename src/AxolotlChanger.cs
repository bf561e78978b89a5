/*
 * Reskins a child hierarchy every frame, in edit mode as well as in play. Gill sprites and the
 * gill material go onto every child of Head/Gills R and Head/Gills L, the body material onto the
 * Limbs children and the Head, Body and Body/Tail renderers, and the three pattern sprites onto
 * their renderers. swapColor picks whether the patterns take the body or the gill material.
 */
using UnityEngine;

[ExecuteInEditMode]
public class AxolotlChanger : MonoBehaviour {

    public Material mgills;
    public Material mbody;

    public Sprite sgills;

    public Sprite patHead;
    public Sprite patBody;
    public Sprite patTail;

    public SpriteRenderer patternHead;
    public SpriteRenderer patternBody;
    public SpriteRenderer patternTail;

    public bool swapColor;


    void Start()
    {
        
    }

	void Update ()
    {
        // Children are looked up by name with Transform.Find every frame; a missing Head, Gills or
        // Limbs child returns null and throws, and every gill child needs a SpriteRenderer.
        foreach (Transform graph in (gameObject.transform.Find("Head")).transform.Find("Gills R"))
        {
            graph.GetComponent<SpriteRenderer>().sprite = sgills;
            graph.GetComponent<SpriteRenderer>().material = mgills;
        }
        foreach (Transform graph in (gameObject.transform.Find("Head")).transform.Find("Gills L"))
        {
            graph.GetComponent<SpriteRenderer>().sprite = sgills;
            graph.GetComponent<SpriteRenderer>().material = mgills;
        }

        foreach (Transform graph in (gameObject.transform.Find("Body")).transform.Find("Limbs"))
        {
           
            graph.GetComponent<SpriteRenderer>().material = mbody;
        }

        SpriteRenderer headRenderer = (gameObject.transform.Find("Head")).GetComponent<SpriteRenderer>();
        SpriteRenderer bodyRenderer = (gameObject.transform.Find("Body")).GetComponent<SpriteRenderer>();
        SpriteRenderer tailRenderer = (gameObject.transform.Find("Body")).transform.Find("Tail").GetComponent<SpriteRenderer>();

        headRenderer.material = mbody;
        bodyRenderer.material = mbody;
        tailRenderer.material = mbody;
       
        //------------------PATTERNS------------------------------
        patternHead.sprite = patHead;
        patternBody.sprite = patBody;
        patternTail.sprite = patTail;

        // Exactly one of the two branches runs, so the pattern materials are reset on every frame.
        if(swapColor)
        { 
            patternHead.material = mbody;
            patternBody.material = mbody;
            patternTail.material = mbody;
        }
        if (!swapColor)
        {
            patternHead.material = mgills;
            patternBody.material = mgills;
            patternTail.material = mgills;
        }
    }
}

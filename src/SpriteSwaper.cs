/*
 * Loops an Image through sprites, advancing one frame every Delay seconds and wrapping to the
 * first; with three sprites and Delay 0.7, a full cycle takes 2.1 s.
 */
using UnityEngine;
using UnityEngine.UI;

public class SpriteSwaper : MonoBehaviour
{
    [SerializeField]
    Image imageRenderer;
    public Sprite[] sprites;
    private int CurrentIndex;
    private float LastTick;
    public float Delay = 0.7f;

    private void FixedUpdate()
    {
        if(LastTick < Time.time)
        {
            LastTick = Time.time + Delay;
            imageRenderer.sprite = sprites[CurrentIndex];
            CurrentIndex++;

            if(CurrentIndex >= sprites.Length)
            {
                CurrentIndex = 0;
            }
        }
    }
}

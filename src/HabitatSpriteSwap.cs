using UnityEngine;

[ExecuteInEditMode]
public class HabitatSpriteSwap : MonoBehaviour {
    public Sprite a;
    public Sprite b;

    public SpriteRenderer render;

    void SwapA()
    {
        render.sprite = a;
    }
    void SwapB()
    {
        render.sprite = b;
    }
}

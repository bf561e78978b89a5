/*
 * Shows one daily reward day: the top background takes the first green colour when used and the
 * first purple one otherwise, and the sprite is set either way.
 */
using UnityEngine;
using UnityEngine.UI;

public class DailyRewardDay : MonoBehaviour
{
    public Image backTop;
    public Image mainSprite;
    public Color[] greenColors;
    public Color[] purpleColors;
    
    public void SetUsed(bool value, Sprite spriteToDraw)
    {
        if (value == false)
        {
            backTop.color = purpleColors[0];
            mainSprite.sprite = spriteToDraw;

        }
        else
        {
            backTop.color = greenColors[0];
             mainSprite.sprite = spriteToDraw;
        }
        
    }
}

/*
 * Offers up to three random unlocked colors as brush slots, skipping the axolotl's current color,
 * and hides itself when no slot is left to show.
 */
using System.Collections.Generic;
using UnityEngine;

public class ChangeColorWindow : MonoBehaviour
{
    public BrushSlot[] slots;

    public void Trigger()
    {
        gameObject.SetActive(true);
        Draw();
    }

    private void Draw()
    {
        bool AtLeastOne = false;
        if (ColorDataController.UnlockedColors.Count == 1) Disable(); // If there's only one color (the default one, don't show the color change)
     
        List<eAxolType> colors = ColorDataController.GetUniqueRandomColors(3); 
        for (int i = 0; i < slots.Length; i++)
        {
            // A slot is filled only if a color exists for it and differs from the current one;
            // with 3 colors, one of them current, 2 slots show.
            if(i < colors.Count && AxolotlEvolution.GetAxolotlIdentifier() != colors[i])
            {
                slots[i].Enable(colors[i]);
                AtLeastOne = true;
            }else
            {
                slots[i].Disable();
            }
        }

        if (!AtLeastOne) Disable();
        
    }

    public void Disable()
    {
        gameObject.SetActive(false);
    }
}

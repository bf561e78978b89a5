using UnityEngine;

/// <summary>
/// Switches the habitat screen to the tapped id, and does no reload when that habitat is already
/// shown.
/// </summary>
public class HabitatButton : MonoBehaviour
{
    public HabitatUI habitat;

    public void OnTap(int ID)
    {
        if (habitat.CurrentHabitatID == ID)
            return;

        habitat.SetHabitat(ID);
    }
}

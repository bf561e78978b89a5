/*
 * Shows or hides this object on request, and adds the current axolotl identifier to the canvas
 * manager's snake path.
 */
using UnityEngine;

public class BFD_Godhead : MonoBehaviour {

    public void TriggerGodHead()
    {
        this.gameObject.SetActive(true);
    }

    public void TriggerSnake()
    {
        CanvasManager.instance.snakePath.AddAxolotlToPath(AxolotlEvolution.GetAxolotlIdentifier());
    }

    public void Disable()
    {
        this.gameObject.SetActive(false);
    }
}

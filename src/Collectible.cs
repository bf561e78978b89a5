/*
 * Places a collectible at a random spot inside the padded play area, at Start and whenever
 * MoveToRandomPosition is called.
 */
using UnityEngine;

public class Collectible : MonoBehaviour {

    public float padding = 0.4f;
	// Use this for initialization
	void Start ()
    {
        MoveToRandomPosition();
    }
	
	
    public void MoveToRandomPosition()
    {
        float posX = Random.Range(InputManager.topLeftCorner.x + padding, InputManager.botRightCorner.x - padding);
        float posY = Random.Range(InputManager.topLeftCorner.y - padding, InputManager.botRightCorner.y + padding);

        transform.position = new Vector3(posX, posY, 0f);

        // This also runs for the first placement at Start.
        FunBehaviour.funValue += 3;
    }
}

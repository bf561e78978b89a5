/*
 * Makes a coin that alternates between hidden and shown. Start hides it, and HideCoin parks it off
 * screen for a random minTimeHidden to maxTimeHidden seconds. MoveToRandomPosition then shows it
 * inside the padded play area for timeShown seconds before hiding it again.
 */
using System.Collections;
using UnityEngine;

public class Coin : MonoBehaviour {
    private bool isHidden;

    public float padding = 0.4f;
    public float minTimeHidden = 10f;
    public float maxTimeHidden = 20f;
    public float timeShown = 8f;
    // Use this for initialization
    void Start () {
        isHidden = false;
        StartCoroutine(HideCoin());
    }
    IEnumerator MoveToRandomPosition()
    {
        float posX = Random.Range(InputManager.topLeftCorner.x + padding, InputManager.botRightCorner.x - padding);
        float posY = Random.Range(InputManager.topLeftCorner.y - padding , InputManager.botRightCorner.y + padding);

        transform.position = new Vector3(posX, posY, 0f);
        isHidden = false;
        yield return new WaitForSeconds(timeShown);

        // If the coin was collected meanwhile, the player's HideCoin call has already restarted
        // the cycle, so this one stops.
        if(!isHidden)
        {
            StartCoroutine(HideCoin());
        }
    }

    public IEnumerator HideCoin()
    {
        isHidden = true;
        // 100 units past the top-left corner lies outside the play area.
        transform.position = new Vector3(InputManager.topLeftCorner.x - 100f, InputManager.topLeftCorner.y - 100f,1f);
        yield return new WaitForSeconds(Random.Range(minTimeHidden,maxTimeHidden));
        StartCoroutine(MoveToRandomPosition());
    }

    void OnCollisionEnter2D(Collision2D col)
    {
        if(col.gameObject.CompareTag("Player"))
        {
            Inventory.AddCoins(5);
        }
    }
}

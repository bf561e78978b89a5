/*
 * Steers the snake player. Hold events from InputManager set a turn rate. While mode is on and the
 * player is not hurt, Update moves it forward along its up axis, applies the turn and wraps it
 * across screen edges. Trigger contacts reposition collectibles, return hazards and start the hurt
 * spin, or hide coins.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class SnakePlayer : MonoBehaviour {
    public InputManager input;
    public float maxSpeed = 1.0f;
    public float maxRot = 90f;
    public bool mode;
    private Vector3 topLeftCorner;
    private Vector3 botRightCorner;
    private float width;
    private float height;
    private float radius;
    private float angleDelta;
    private bool isHurt;
    // Use this for initialization
    private void OnEnable()
    {
        // Handlers are added on enable and removed on disable, so a disabled player never reacts
        // to input.
        input.holdLeft += TurnLeft;
        input.holdRight += TurnRight;
    }

    private void OnDisable()
    {
        input.holdLeft -= TurnLeft;
        input.holdRight -= TurnRight;
    }

    void Start ()
    {
        // Corners are read from the main camera once, so a later camera move is not reflected.
        topLeftCorner = Camera.main.ViewportToWorldPoint(new Vector3(0, 1, 0));
        botRightCorner = Camera.main.ViewportToWorldPoint(new Vector3(1, 0, 0));

        width = Mathf.Abs(topLeftCorner.x) + botRightCorner.x;
        height = topLeftCorner.y + Mathf.Abs(botRightCorner.y);

        isHurt = false;
        // The collider's width sets how far past an edge the player must go before wrapping.
        radius = GetComponent<CapsuleCollider2D>().size.x;
    }
	
	// Update is called once per frame
	void Update ()
    {
        if (mode && !isHurt)
        {
            Vector3 objectPos = Camera.main.ScreenToWorldPoint(Input.mousePosition);

            objectPos.z = 0f;

            transform.position += transform.up * maxSpeed * Time.deltaTime;
            
            transform.rotation = Quaternion.Euler(new Vector3(0f, 0f, transform.eulerAngles.z + angleDelta * Time.deltaTime));


            //Limit position
            if (transform.position.x > botRightCorner.x + radius)
            {
                // Example: with corners at x = -3 and 3 and radius 0.5, passing x = 3.5 moves the
                // player to x = -3.5. The two-argument Vector3 also sets z to 0.
                transform.position = new Vector3(topLeftCorner.x - radius, transform.position.y);
            }
            else if (transform.position.x < topLeftCorner.x - radius)
            {
                transform.position = new Vector3(botRightCorner.x + radius , transform.position.y);
            }

            if (transform.position.y > topLeftCorner.y + radius)
            {
                transform.position = new Vector3(transform.position.x, botRightCorner.y - radius);
            }
            else if (transform.position.y < botRightCorner.y - radius)
            {
                transform.position = new Vector3(transform.position.x, topLeftCorner.y + radius);
            }
            // Because angleDelta is zeroed here, turning lasts only while a hold handler runs
            // again before the next Update.
            angleDelta = 0;
        }
    }

    void OnTriggerEnter2D(Collider2D collision)
    {
        if(collision.gameObject.tag == "Collectible")
        {
            collision.gameObject.GetComponent<Collectible>().MoveToRandomPosition();
        }
        else if (collision.gameObject.tag == "Hazard")
        {
            collision.gameObject.GetComponent<Hazard>().RemoveHazard();
            StartCoroutine(HurtPlayer());
        }
        else if(collision.gameObject.tag == "Coin")
        {
            // HideCoin runs on the player, so the coin's hidden cycle restarts from this moment.
            StartCoroutine(collision.gameObject.GetComponent<Coin>().HideCoin());
        }
    }
    void TurnRight()
    {
        angleDelta = -maxRot;
    }
    void TurnLeft()
    {
        angleDelta = maxRot;
    }
    IEnumerator HurtPlayer()
    {
        // Spins 5 to 10 degrees per frame for 2 seconds, then pauses 0.5 seconds; isHurt freezes
        // movement and steering throughout.
        float spinTimeLeft = 2;
        float angularSpeed = Random.Range(5f, 10f);
        isHurt = true;
        while (spinTimeLeft > 0)
        {
            transform.Rotate(new Vector3(0f, 0f, angularSpeed));

            spinTimeLeft -= Time.deltaTime;
            
            yield return null;
        }
        yield return new WaitForSeconds(0.5f);
        isHurt = false;
    }

    public void LoadMainScene()
    {
        SceneManager.LoadScene((int)eSceneIndex.GAME);
    }
}

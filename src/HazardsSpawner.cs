/*
 * Pools maxHazards hazard instances that are created off screen at Start. Every minDelay to
 * maxDelay seconds, it moves the oldest idle instance to a random spot in the padded play area and
 * starts its lifetime timer. hazardsOn and hazardsOff together hold every instance, and
 * Hazard.RemoveHazard moves one from the list back to the queue.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class HazardsSpawner : MonoBehaviour {


    public Hazard hazardObj;
    public List<Hazard> hazardsOn;
    public Queue<Hazard> hazardsOff;
    public float padding = 0.4f;
    public int maxHazards = 5;
    public float minDelay = 3f;
    public float maxDelay = 5f;

	//Crear lista de hazards insanciados para ir usando;
	// Use this for initialization
	void Start ()
    {
        hazardsOff = new Queue<Hazard>();
        hazardsOn = new List<Hazard>();

        for(int i = 0; i < maxHazards; i++)
        {
            // Each instance gets this spawner so it can return itself to the queue.
            Hazard tmpHazard = Instantiate(hazardObj, new Vector3(InputManager.topLeftCorner.x - 100f, InputManager.topLeftCorner.y - 100f,0f), Quaternion.identity);
            tmpHazard.spawner = this;
            hazardsOff.Enqueue(tmpHazard);
        }
        
        StartCoroutine(SpawnHazard());
    }

    IEnumerator SpawnHazard()
    {
        while (true)
        {

            yield return new WaitForSeconds(Random.Range(minDelay, maxDelay));

            float hazardPosX = Random.Range(InputManager.topLeftCorner.x + padding, InputManager.botRightCorner.x - padding);
            float hazardPosY = Random.Range(InputManager.topLeftCorner.y - padding, InputManager.botRightCorner.y + padding);


            // When all maxHazards are live, this tick spawns nothing and the loop waits for the
            // next delay.
            if (hazardsOff.Count > 0)
            {
                Hazard tmpHazard = hazardsOff.Dequeue();
                tmpHazard.transform.position = new Vector3(hazardPosX, hazardPosY, 0f);
                tmpHazard.StopAllCoroutines();
                tmpHazard.StartCoroutine(tmpHazard.AliveTimer());
                hazardsOn.Add(tmpHazard);
            }
        }
        
    }
}

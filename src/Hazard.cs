/*
 * A pooled hazard owned by HazardsSpawner that bobs vertically while on screen. RemoveHazard
 * returns it off screen to the idle queue after AliveTimer's random lifetime or on a player hit.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Hazard : MonoBehaviour {
    public HazardsSpawner spawner;
    private float timeOffset;
    public float minLife = 10f;
    public float maxLife = 15f;

    // Use this for initialization
    void Start () {
        timeOffset = Random.Range(0f, 5f);
	}
	
	// Update is called once per frame
	void Update () {
        // timeOffset desynchronises the bobbing, which moves at most 0.1 units per second.
        float changeInAngle = Mathf.Sin(Time.time + timeOffset);
        transform.Translate(new Vector3(0f, changeInAngle * Time.deltaTime * 0.1f));
    }

    public IEnumerator AliveTimer()
    {
        yield return new WaitForSeconds(Random.Range(minLife, maxLife));
        RemoveHazard();
    }

    public void RemoveHazard()
    {
        // Keeps a hazard already returned by a hit from being queued twice when its timer fires.
        if(spawner.hazardsOn.Contains(this))
        {
            transform.position = new Vector3(InputManager.topLeftCorner.x - 100f, InputManager.topLeftCorner.y - 100f, 1f);
            spawner.hazardsOn.Remove(this);
            spawner.hazardsOff.Enqueue(this);
        }   
    }
}

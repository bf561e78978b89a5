/*
 * Keyboard shortcuts for the timers: A adds love, D adds hunger, F adds sleep, and G empties
 * sleep, love and hunger. Only one key acts per frame, checked in that order.
 */
using UnityEngine;

public class RestartTimers : MonoBehaviour {

	public LoveTimer love;
	public HungerTimer hunger;
	public FunTimer fun;
	public SleepTimer sleep;


    public void Update()
	{
		if(Input.GetKeyDown(KeyCode.A))
		{
			love.AddValue(5);
        }
        else if (Input.GetKeyDown(KeyCode.D))
        {
            hunger.AddValue(5);
        }
		else if(Input.GetKeyDown(KeyCode.F))
		{
			sleep.AddTime();
		}
		else if (Input.GetKeyDown(KeyCode.G))
		{   
            sleep.SubstractTime();
			love.EmptyTime();
			hunger.EmptyTime();
		}
	}
}

/*
 * Pairs a reward type with an amount; each read of value rolls a randomValues entry, or gives
 * normalValue when there are none.
 */
using UnityEngine;

[System.Serializable]
public class SerpentRewardPair
{
	public SerpentPath.eSerpentReward type;
	public int normalValue;
	public int[] randomValues;

	public int value{
		get{ 
			if(randomValues.Length==0)
				return normalValue;
			return randomValues[Random.Range(0,randomValues.Length)];
		}
	}

}

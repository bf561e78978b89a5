/*
 * Shows the daily reward object unless the shared canOpen flag is false.
 */
using UnityEngine;

public class Pearltle : MonoBehaviour
{
	public static bool canOpen = true;
	public GameObject dailyReward;

	public void OpenPearltle()
	{
		if (canOpen)
		{
			dailyReward.SetActive(true);
		}
	}
}

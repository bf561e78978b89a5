/*
 * Outside the main tutorial, shows a rewarded-ad button when an ad is ready and the stored next
 * time has passed, and hides it when no ad is ready. Watching the video hides the button and
 * schedules the next ad one hour later. It also flies ten coin particles and adds rewardQuantity
 * coins.
 */
using UnityEngine;

public class RewardedAd : MonoBehaviour
{
	public GameObject rewardedAdObject;
	string rewardedAdKey = "NEXTREWARDEDAD";
	public int rewardQuantity = 100;
	void FixedUpdate()
	{
		if (!TutorialManager.OnMainTutorial)
			CheckAdSpawn();

	}
	void CheckAdSpawn()
	{
		if (HyperAds.instance.isAdReady)
		{
			if (!rewardedAdObject.activeInHierarchy && DateEvents.GetDate(rewardedAdKey) < UnbiasedTime.Instance.Now())
			{
				EnableAd(true);
			}
		}
		else
		{
			EnableAd(false);
		}
	}

	void ScheduleNextAd()
	{
		DateEvents.UpdateDatePair(rewardedAdKey, UnbiasedTime.Instance.Now().AddHours(1));
	}

	void EnableAd(bool status)
	{
		rewardedAdObject.SetActive(status);
	}

	public void RedeemAd()
	{
		HyperAds.instance.ShowRewardedVideo(e_TypeOfReward.give50Coins, SpawnReward);
	}

	void SpawnReward()
	{
		EnableAd(false);
		ScheduleNextAd();
		ParticleManager.instance.SpawnBunch(10, rewardedAdObject.transform.position, ParticleManager.instance.ParticleSprites[4], eParticleTarget.coins, Color.white);
		Inventory.AddCoins(rewardQuantity);
	}
}

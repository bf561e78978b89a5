/*
 * Pools CurvedAnimation objects that fly a sprite from an origin to a target, and reuses each one
 * after its flight. Every SpawnParticle overload takes the front of currencyPool, creating an
 * object when the queue is empty. It then sets the callback, sprite and scale, dequeues the object
 * and plays it. The AnimationEnd handler hides the finished object and queues it again. SpawnBunch
 * spreads spawns over time, and the experience methods drop a sticker near the pet plus chance
 * coins. The static instance is set in Start, so earlier calls find it null.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ParticleManager : MonoBehaviour
{

	public static ParticleManager instance = null;
	static public int ActiveEggnergies;
	public CurvedAnimation prefab;
	public Queue<CurvedAnimation> currencyPool = new Queue<CurvedAnimation>();
	public Dictionary<CurvedAnimation, ParticleEmitter> eggnergyEmitters = new Dictionary<CurvedAnimation, ParticleEmitter>();
	/// <summary>
	/// Indexed by the integer value of eParticleTarget in the enum-target overloads, so its order
	/// must match that enum.
	/// </summary>
	public Transform[] ParticleTargets;
	public Sprite[] ParticleSprites;
	public Color[] particleColors;
	// Use this for initialization
	void Start()
	{
		instance = this;
	}
	/// <summary>
	/// Only called when currencyPool is empty, so the Peek calls that follow reach the object just
	/// enqueued. Subscribing EnqueueParticle here, once per instance, is what brings every pooled
	/// object back after each flight.
	/// </summary>
	void CreateNewObject(Color color)
	{
		currencyPool.Enqueue(Instantiate(prefab, transform));
		currencyPool.Peek().transform.SetParent(transform);
		currencyPool.Peek().transform.localScale = Vector3.one;
		currencyPool.Peek().AnimationEnd += EnqueueParticle;
		currencyPool.Peek().GetComponent<SpriteRenderer>().color = color;
	}

	/// <summary>
	/// Spawns one particle per delay seconds. With steps 3, spawns 0 and 1 carry intervalCallback
	/// and spawn 2 carries endCallback, and a null callback means none is passed. spawnCallback
	/// runs after every spawn, a wait follows even the last one, and steps of zero or less spawn
	/// nothing.
	/// </summary>
	IEnumerator SpawnBunchRoutine(int steps, Vector3 position,Sprite iSprite, eParticleTarget Target, Color color, float delay = 0.1f, Action endCallback = null, Action intervalCallback = null, Action spawnCallback = null){
		for (int i = 0; i < steps; i++)
		{
			if (i == steps - 1)
			{
				if (endCallback != null)
				{
					instance.SpawnParticle(position, iSprite, Target, color, endCallback); 
				}
				else
				{
					instance.SpawnParticle(position, iSprite, Target, color);
				}
			}	
			else{
				if(intervalCallback != null)
					instance.SpawnParticle(position, iSprite, Target, color, intervalCallback);
				else
					instance.SpawnParticle(position, iSprite, Target, color);
			}
			if(spawnCallback!=null)
				spawnCallback.Invoke();
			yield return new WaitForSeconds(delay);
		}
	}

	public void SpawnExperience(float ExpValue){
		var sticker = eSticker.Experience;
		var stickerScale = new Vector3(.8f,.8f,.8f);
		// Offset sizes fall between 1.6 and 5 across and between 1.6 and 3 up or down. The next
		// two lines flip each sign on a roll of 0 to 49 out of 0 to 99, an even chance.
		float relativeXOrigin = UnityEngine.Random.Range(1.6f,5f); 
		float relativeYOrigin = UnityEngine.Random.Range(1.6f,3f); 
		relativeXOrigin *=(UnityEngine.Random.Range(0,100)<50)?1:-1;
		relativeYOrigin *=(UnityEngine.Random.Range(0,100)<50)?1:-1;
		// The sticker starts at the offset point and heads for the pet's position, and the last
		// argument adds ExpValue through AxolotlEvolution.
		StickerController.instance.TrySpawnSticker(sticker, new Vector3(PetBehaviour.instance.transform.position.x + relativeXOrigin, 
																		PetBehaviour.instance.transform.position.y + relativeYOrigin, 
																		PetBehaviour.instance.transform.position.z), 
																		PetBehaviour.instance.transform.position, 
																		ParticleSprites[1],
																		true,
																		()=>{
																			AxolotlEvolution.AddExp(ExpValue);
																		});
		// A roll of 71 to 99 gives a 29 percent chance of coins, skipped during the main tutorial.
		// Of those, rolls under 80 give one coin, 80 to 94 give two and 95 to 99 give three.
		if (UnityEngine.Random.Range(0,100)>70&&!TutorialManager.OnMainTutorial){
			int random = UnityEngine.Random.Range(0,100);
			if(random<80)
				Inventory.SpawnCoinSticker();
			else if (random<95)
			{
				Inventory.SpawnCoinSticker();
				Inventory.SpawnCoinSticker();
			}
			else{
				Inventory.SpawnCoinSticker();
				Inventory.SpawnCoinSticker();
				Inventory.SpawnCoinSticker();
			}
		}
		
	}

	//spawn SOOOOO MUCH exp!
	public void SpawnExperiencePartyMode(float ExpValue){
		var sticker = eSticker.Experience;
		float relativeXOrigin = UnityEngine.Random.Range(1.6f,5f); 
		float relativeYOrigin = UnityEngine.Random.Range(1.6f,3f); 
		relativeXOrigin *=(UnityEngine.Random.Range(0,100)<50)?1:-1;
		relativeYOrigin *=(UnityEngine.Random.Range(0,100)<50)?1:-1;
		StickerController.instance.TrySpawnSticker(sticker, new Vector3(PetBehaviour.instance.transform.position.x + relativeXOrigin, 
																		PetBehaviour.instance.transform.position.y + relativeYOrigin, 
																		PetBehaviour.instance.transform.position.z), 
																		PetBehaviour.instance.transform.position, 
																		ParticleSprites[1],
																		true,
																		()=>{
																			AxolotlEvolution.AddExp(ExpValue);
																		});
		
		// The integer Range excludes its maximum, so each call gives 2 to 6 coins, with no
		// tutorial check.
		int coinValue = UnityEngine.Random.Range (2,7);
		for(int i = 0; i<coinValue;i++){
			Inventory.SpawnCoinSticker();
		}
	}

	public void SpawnBunch(int steps, Vector3 ImagePosition, Sprite iSprite, eParticleTarget Target, Color color, float delay = 0.1f, Action endCallback = null, Action intervalCallback = null, Action spawnCallback = null)
	{
		StartCoroutine(SpawnBunchRoutine(steps, ImagePosition, iSprite, Target, color, delay, endCallback, intervalCallback, spawnCallback));
	}

	/// <summary>
	/// The enum-target overloads do nothing while this object is inactive, and the Transform-target
	/// overloads below lack that check. A null endCallBack or iSprite leaves the pooled object's
	/// existing value as it is. New objects here get the first particleColors entry but play in
	/// white.
	/// </summary>
	public void SpawnParticle(Vector3 origin,Sprite iSprite, eParticleTarget target, Action endCallBack = null){
		if (!transform.gameObject.activeSelf)
		{
			return;
		}
		if (currencyPool.Count == 0) CreateNewObject(particleColors[0]);
		if (endCallBack != null)
		{
			currencyPool.Peek().endCall = endCallBack;
		}

		if (iSprite != null)
		{
			currencyPool.Peek().mRenderer.sprite = iSprite;
		}	
		currencyPool.Peek().transform.localScale = Vector3.one;
		currencyPool.Dequeue().Play(origin, ParticleTargets[(int)target].position, iSprite, Color.white);
	}

	public void SpawnParticle(Vector3 origin, Sprite iSprite, eParticleTarget target, Color color, Action endCallBack = null)
	{
		if (!transform.gameObject.activeSelf)
		{
			return;
		}
		// Only a newly created object gets color on its SpriteRenderer; a reused one receives it
		// only through Play.
		if (currencyPool.Count == 0) CreateNewObject(color);
		if (endCallBack != null)
		{
			currencyPool.Peek().endCall = endCallBack;
		}

		if (iSprite != null)
		{
			currencyPool.Peek().mRenderer.sprite = iSprite;
		}
		currencyPool.Peek().transform.localScale = Vector3.one;
		currencyPool.Dequeue().Play(origin, ParticleTargets[(int)target].position, iSprite, color);
	}

	public void SpawnParticle(Vector3 origin, Sprite iSprite, Transform target, Action endCallBack = null){
		if (currencyPool.Count == 0) CreateNewObject(particleColors[0]);
		if (endCallBack != null)
		{
			currencyPool.Peek().endCall = endCallBack;
		}

		if (iSprite != null)
		{
			currencyPool.Peek().mRenderer.sprite = iSprite;
		}	
		currencyPool.Peek().transform.localScale = Vector3.one;
		currencyPool.Dequeue().Play(origin, target.position, iSprite, Color.white);
	}

	public void SpawnParticle(Vector3 origin, Sprite iSprite, Transform target, Color color, Action endCallBack = null)
	{
		if (currencyPool.Count == 0) CreateNewObject(color);
		if (endCallBack != null)
		{
			currencyPool.Peek().endCall = endCallBack;
		}

		if (iSprite != null)
		{
			currencyPool.Peek().mRenderer.sprite = iSprite;
		}
		currencyPool.Peek().transform.localScale = Vector3.one;
		// Unlike the enum-target color overload, this sets the renderer color on reused objects
		// too, before Play.
		currencyPool.Peek().GetComponent<SpriteRenderer>().color = color;
		currencyPool.Dequeue().Play(origin, target.position, iSprite, color);
	}

	public void SpawnParticle(Vector3 origin, Vector3 scale, Sprite iSprite, Transform target, Action endCallBack = null)
	{
		if (currencyPool.Count == 0) CreateNewObject(particleColors[0]);
		if (endCallBack != null)
		{
			currencyPool.Peek().endCall = endCallBack;
		}

		if (iSprite != null)
		{
			currencyPool.Peek().mRenderer.sprite = iSprite;
		}
		// The only overload that applies a caller-given scale; the others reset scale to one.
		currencyPool.Peek().transform.localScale = scale;
		currencyPool.Dequeue().Play(origin, target.position, iSprite, Color.white);
	}
	/// <summary>
	/// Handles AnimationEnd by deactivating the finished object and putting it back at the end of
	/// the queue.
	/// </summary>
	void EnqueueParticle(CurvedAnimation lAnimation)
	{
		lAnimation.gameObject.SetActive(false);
		currencyPool.Enqueue(lAnimation);
	}
	void ChangeParticleColor(){
		for(int i = 0 ;i<currencyPool.Count;i++)
		{
		}
	}

}

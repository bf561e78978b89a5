/*
 * Pools sticker particles, spawns them toward positions and turns a tapped sticker into a reward.
 * Particles are kept in stickerQueue. Spawning dequeues one, creating a new one if the queue is
 * empty. OnParticleTapped reacts to StickerParticle's static OnTap event, disables the sticker and
 * enqueues it again. Depending on the sticker type, a tap sends a flying effect to the coin
 * counter, the explore target or stickerTarget. When it arrives, it adds a coin, adds travel
 * energy, or plays the bar tween and raises OnStickerTap. Sprites are loaded from Resources on
 * first use and cached per type.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class StickerController : MonoBehaviour
{
	public Sprite goldSprite;
	public Sprite coinSprite;
	public Sprite mapSprite;
	public Sprite[] sprites;
	public Sprite[] spritesBroken;

	public Color[] stickerColors;

	//INSTANCE
	public static StickerController instance;

	//PARTICLE PREFAB
	public StickerParticle ParticlePrefab;
	public delegate void StickerControllerAction(eSticker type);
	public static StickerControllerAction OnStickerTap;

	public ScaleTweener barTween;

	/// <summary>
	/// The sticker pool; StickerParticle also returns itself here when the avatar evolves.
	/// </summary>
	public  Queue<StickerParticle> stickerQueue = new Queue<StickerParticle>();

	public Transform stickerTarget;

	private void Awake()
	{
		if (instance == null)
		{
			instance = this;
			// Sized to the number of eSticker names, which assumes the enum values run from 0
			// upward without gaps, since they are used as indices.
			sprites = new Sprite[System.Enum.GetNames(typeof(eSticker)).Length];
			spritesBroken = new Sprite[sprites.Length];
		}

		// Pre-fills the pool with ten particles.
		for (int i = 0; i < 10; i++)
		{
			InstantiateParticle();
		}

		StickerParticle.OnStepFinished += OnParticleFinished;
		StickerParticle.OnTap += OnParticleTapped;
	}

	/// <summary>
	/// Removes the static subscriptions so the events do not keep calling a destroyed controller.
	/// </summary>
	private void OnDestroy()
	{
		StickerParticle.OnStepFinished -= OnParticleFinished;
		StickerParticle.OnTap -= OnParticleTapped;
	}

	//RETRIEVES THE STICKER SPRITE
	public Sprite GetSprite(eSticker StickerType)
	{
		if (sprites[(int)StickerType] == null)
		{
			// Map and Coin use the assigned sprites and are not cached. Other types load a path
			// such as "Colors/Sprites/Color_3_1" for value 3. A failed load leaves null, so it is
			// retried on the next call.
			if (StickerType == eSticker.Map)
			{
				return mapSprite;
			}
			else if (StickerType == eSticker.Coin)
			{
				return coinSprite;
			}
			else
			{
				sprites[(int)StickerType] = Resources.Load<Sprite>("Colors/Sprites/Color_" + (int)StickerType + "_1");
			}
		}
		return sprites[(int)StickerType];
	}

	//RETRIVES THE BROKEN STATE SPRITE
	public Sprite GetBrokenSprite(eSticker StickerType)
	{
		if (spritesBroken[(int)StickerType] == null)
			return spritesBroken[(int)StickerType] = Resources.Load<Sprite>("Stickers/Sprites/Sticker_" + (int)StickerType + "_2");

		return spritesBroken[(int)StickerType];
	}

	//RETRIEVE COLOR CODE BY TYPE
	public Color GetColor(eSticker Type)
	{
		return stickerColors[(int)Type];
	}

	//INSTANTIATES A PARTICLE IN THE LIST
	void InstantiateParticle()
	{
		stickerQueue.Enqueue(Instantiate(ParticlePrefab));
	}

	public void SpawnBunch(eSticker mainType, Vector3 originPosition, Sprite sprite, int ammount)
	{
		StartCoroutine(SpawnBunchRoutine(mainType, originPosition, sprite, ammount));

	}

	IEnumerator SpawnBunchRoutine(eSticker mainType, Vector3 originPosition, Sprite sprite, int ammount)
	{
		for (int i = 0; i < ammount; i++)
		{
			// Each sticker lands 1.6 to 5 units away horizontally and 1.6 to 3 vertically, with
			// each sign chosen by a fifty percent roll, so none lands on the origin's own axes.
			float xOffset = Random.Range(1.60F, 5.0F);
			float yOffset = Random.Range(1.60F, 3.0F);

			xOffset *= (Random.Range(0, 100) < 50 ? 1 : -1);
			yOffset *= (Random.Range(0, 100) < 50 ? 1 : -1);

			TrySpawnSticker(mainType, new Vector3(originPosition.x + xOffset, originPosition.y + yOffset, originPosition.z), originPosition, GetSprite(mainType));
			// Stickers appear one at a time, 0.05 to 0.35 seconds apart.
			yield return new WaitForSeconds(Random.Range(0.05f, 0.35f));
		}
	}

	//SPAWN STICKER PARTICLE
	public void TrySpawnSticker(eSticker type, Vector3 targetPosition, Vector3 originPosition, Sprite sprite, bool AutoTap = false, System.Action actionTapped = null)
	{
		if (stickerQueue.Count == 0)
		{
			InstantiateParticle();
		}
		// Speed 0.04 is the progress along the path per fixed step, about 25 steps from origin to
		// target.
		stickerQueue.Dequeue().Spawn(type, targetPosition, originPosition, sprite, 0.04F, AutoTap, actionTapped);
	}

	public void TrySpawnSticker(eSticker type, Vector3 targetPosition, Vector3 originPosition, Vector3 NewScale, Sprite sprite, bool AutoTap = false, System.Action actionTapped = null)
	{
		if (stickerQueue.Count == 0)
		{
			InstantiateParticle();
		}

		stickerQueue.Dequeue().Spawn(type, targetPosition, originPosition, NewScale, sprite, 0.04F, AutoTap, actionTapped);
	}

	void OnParticleFinished(StickerParticle sticker)
	{
	}

	void OnParticleTapped(StickerParticle sticker)
	{
		if (sticker.type == eSticker.Coin)
		{
			// Coin stickers fly to the coin counter and add one coin on arrival; the sticker's
			// ActionTapped runs only for types other than Coin and Map.
			ParticleManager.instance.SpawnParticle(sticker.transform.position, sticker.mRenderer.sprite, ParticleManager.instance.ParticleTargets[(int)eParticleTarget.coins], () => CurrencyRedeem());

		}
		else if (sticker.type == eSticker.Map)
		{
			ParticleManager.instance.SpawnParticle(sticker.transform.position, sticker.mRenderer.sprite, ParticleManager.instance.ParticleTargets[(int)eParticleTarget.explore], () => MapRedeem());
		}
		else
		{
			// Type and action are read now: by the time the effect lands the pooled sticker may have
			// been respawned as another type.
			eSticker type = sticker.type;
			System.Action tapped = sticker.ActionTapped;
			ParticleManager.instance.SpawnParticle(sticker.transform.position, sticker.mRenderer.sprite, stickerTarget, () => { StickerTaped(type); if (tapped != null) tapped(); });
		}

		// Returned to the pool at once; the flying effect uses the values captured above.
		sticker.Disable();

		stickerQueue.Enqueue(sticker);
	}

	void StickerTaped(eSticker type)
	{
		barTween.PlayTween();

		if (OnStickerTap != null)
			OnStickerTap(type);
	}

	void MapRedeem()
	{
		Debug.Log("ADD TRAVEL ENERGY");
		// Each map sticker adds 25 travel energy.
		TravelBehaviour.instance.AddTravelEnergy(25);

	}

	void CurrencyRedeem()
	{
		Inventory.AddCoins(1);
	}

	public eSticker GetStickerByColor(eAxolType color)
	{
		// Returns Experience for every colour.
		return eSticker.Experience;
	}
}

/*
 * Moves one pooled sticker sprite from an origin to a target along an animation curve and reports
 * a tap to StickerController through the static OnTap event. Spawn resets its state and starts
 * Move. Taps are ignored while it moves, and an auto-tap sticker blinks and taps itself after
 * landing. StickerController owns the pool, and this class puts itself back into it when
 * ExperienceBehaviour raises OnAvatarMode.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class StickerParticle : MonoBehaviour
{
	public AnimationCurve translationCurve;
	private Vector3 OriginPosition, TargetPosition;
	/// <summary>
	/// Fraction of the path added per fixed update; StickerController passes 0.04.
	/// </summary>
	private float speed = 0.1f;
	private float step;

	public eSticker type;

	public delegate void Triggers(StickerParticle particle);

	public SpriteRenderer mRenderer;

	public ScaleTweener tween;

	private Vector3 RadiusPosition;

	private Color transparent = new Color(255, 255, 255, 0.7F);

	/// <summary>
	/// Raised once when a sticker reaches the end of its path.
	/// </summary>
	public static event Triggers OnStepFinished;
	private Vector3 smollSize = new Vector3(0.9F, 0.9F, 0.9F);
	public Color Invisible = new Color(255, 255, 255, 0);

	/// <summary>
	/// True during the flight; Tap does nothing while it is set.
	/// </summary>
	bool OnPath;
	public System.Action ActionTapped;
	private bool autoTap;
	public bool interactable;
	public static event Triggers OnTap;

	private void Start()
	{
		ExperienceBehaviour.OnAvatarMode += OnAxolotlEvolution;
	}

	private void OnDestroy()
	{
		ExperienceBehaviour.OnAvatarMode -= OnAxolotlEvolution;
	}

	void OnAxolotlEvolution()
	{
		// Stops the flight or blink sequence and returns an active sticker to the pool without any
		// tap reward.
		if (gameObject.activeInHierarchy == true)
		{
			StopAllCoroutines();
			StickerController.instance.stickerQueue.Enqueue(this);
			Disable();
		}
	}

	//SPAWN PARTICLE
	public void Spawn(eSticker type, Vector3 targetPosition, Vector3 originPosition, Sprite sprite, float ispeed, bool AutoTap = false, System.Action actionTapped = null)
	{
		interactable = true;
		ActionTapped = actionTapped;
		this.type = type;
		speed = ispeed;
		TargetPosition = targetPosition;
		OriginPosition = originPosition;
		mRenderer.sprite = sprite;
		tween.OriginalScale = Vector3.one;
		mRenderer.color = transparent;
		transform.localScale = smollSize;
		gameObject.SetActive(true);
		autoTap = AutoTap;
		mRenderer.color = Color.white;
		StartCoroutine(Move());
	}

	//SPAWN PARTICLE
	public void Spawn(eSticker type, Vector3 targetPosition, Vector3 originPosition, Vector3 NewScale, Sprite sprite, float ispeed, bool AutoTap = false, System.Action actionTapped = null)
	{
		Spawn(type, targetPosition, originPosition, sprite, ispeed, AutoTap, actionTapped);
	}

	IEnumerator Move()
	{
		transform.position = OriginPosition;
		step = 0.0f;
		OnPath = true;

		while (step <= 1.0f)
		{
			// The curve's output at step picks the point between origin and target, so the curve
			// shapes the easing.
			transform.position = Vector3.Lerp(OriginPosition, TargetPosition, translationCurve.Evaluate(step));
			step += speed;

			if (step >= 1)
			{
				if (OnStepFinished != null)
				{
					OnStepFinished(this);
				}

				mRenderer.color = Color.white;
				OnPath = false;
				// Plays the landing tween once the path completes.
				tween.PlayTween();
				break;
			}

			yield return new WaitForFixedUpdate();
		}

		step = 1;
		OnPath = false;

		// An auto-tap sticker waits 5 seconds, then blinks for 1.72 seconds with gaps shrinking
		// from 0.2 to 0.08 seconds. It ends visible and taps itself, 6.72 seconds after landing.
		if (autoTap)
		{
			yield return new WaitForSeconds(5F);
			mRenderer.color = Invisible;
			yield return new WaitForSeconds(0.2F);
			mRenderer.color = Color.white;
			yield return new WaitForSeconds(0.2F);
			mRenderer.color = Invisible;
			yield return new WaitForSeconds(0.2F);
			mRenderer.color = Color.white;
			yield return new WaitForSeconds(0.2F);
			mRenderer.color = Invisible;
			yield return new WaitForSeconds(0.1F);
			mRenderer.color = Color.white;
			yield return new WaitForSeconds(0.1F);
			mRenderer.color = Invisible;
			yield return new WaitForSeconds(0.08F);
			mRenderer.color = Color.white;
			yield return new WaitForSeconds(0.08F);
			mRenderer.color = Invisible;
			yield return new WaitForSeconds(0.08F);
			mRenderer.color = Color.white;
			yield return new WaitForSeconds(0.08F);
			mRenderer.color = Invisible;
			yield return new WaitForSeconds(0.08F);
			mRenderer.color = Color.white;
			yield return new WaitForSeconds(0.08F);
			mRenderer.color = Invisible;
			yield return new WaitForSeconds(0.08F);
			mRenderer.color = Color.white;
			yield return new WaitForSeconds(0.08F);
			mRenderer.color = Invisible;
			yield return new WaitForSeconds(0.08F);
			mRenderer.color = Color.white;
			Tap();
		}
	}

	public void Disable()
	{
		gameObject.SetActive(false);
	}

	public void Tap()
	{
		// Ignored mid-flight and after the first tap; only Spawn sets interactable again.
		if (!OnPath && interactable)
		{
			OnTap(this);
			// Ends any running auto-tap sequence, so a sticker tapped by hand does not tap again.
			StopAllCoroutines();
			interactable = false;
		}
	}
}

/*
 * Pulses scale from a CurveTweener: each tween value is added to OriginalScale x and y, so 1 plus
 * 0.2 gives 1.2, while z stays 1. Disabling restores OriginalScale.
 */
using UnityEngine;

public class ScaleTweener : MonoBehaviour
{
	[SerializeField] private CurveTweener tweener;
	public Vector3 OriginalScale;
	public bool RunOnEnable;
	private bool Initialized;

	void OnEnable()
	{
		if (!RunOnEnable)
			return;
		PlayTween();
	}

	public void PlayTween()
	{
		if (!gameObject.activeInHierarchy)
			return;
		// Subscribes only once, so repeated plays don't stack handlers.
		if (!Initialized)
		{
			Initialized = true;
			tweener.UpdateVector += UpdateTransform;
		}
		tweener.Play(this);

	}

	void UpdateTransform(float value)
	{
		transform.localScale = new Vector3(OriginalScale.x + value, OriginalScale.y + value, 1);
	}

	void OnDisable()
	{
		transform.localScale = OriginalScale;
	}
}

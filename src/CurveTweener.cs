/*
 * Plays an AnimationCurve over time on a coroutine owned by the caller, sending each sampled value
 * to UpdateVector subscribers once per fixed update.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class CurveTweener {
    [SerializeField]
    private AnimationCurve mCurve;

    public delegate void TweenEvent(float newValue);
    public event TweenEvent UpdateVector;

    private IEnumerator tweenAnimation;
    private static WaitForFixedUpdate waitTime = new WaitForFixedUpdate();

    public void Play(MonoBehaviour caller) {
        // Stops a run already in progress, so a replay starts from the curve's beginning.
        if (tweenAnimation != null) {
            caller.StopCoroutine(tweenAnimation);
        }

        tweenAnimation = RoutineAnimation();
        caller.StartCoroutine(tweenAnimation);

    }

    private IEnumerator RoutineAnimation() {
        float StartTime = Time.timeSinceLevelLoad;

        // Animation Loop
        while (Time.timeSinceLevelLoad - StartTime < mCurve.keys[mCurve.length - 1].time) {
            if (UpdateVector != null) {
                UpdateVector ( mCurve.Evaluate(Time.timeSinceLevelLoad - StartTime) );
            }

            yield return waitTime;
        }

        if (UpdateVector != null) {
            // Sends the last key's value so listeners end exactly on it even if the final loop
            // sample fell short.
            UpdateVector(mCurve.Evaluate(mCurve.keys[mCurve.length - 1].time));
        }

        tweenAnimation = null;
    }
}

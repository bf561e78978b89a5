/*
 * Flies a sprite from a start point to a target along a quadratic Bezier curve, advancing the
 * curve parameter by speed each fixed update. After the flight it runs endCall once, waits one
 * more fixed step and raises AnimationEnd and AnimationReset; Interrupt instead stops and hides
 * the object and raises only AnimationReset.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CurvedAnimation : MonoBehaviour {

    public SpriteRenderer _renderer;
    public SpriteRenderer mRenderer {
        get {
            if ( _renderer == null ) {
                _renderer = GetComponent<SpriteRenderer> ();
            }

            return _renderer;
        }
    }

    public delegate void CurrencyDelegate(CurvedAnimation particle);

    public event CurrencyDelegate AnimationEnd;
    public event CurrencyDelegate AnimationReset;

    private IEnumerator flightRoutine;

    public System.Action endCall;
    public float speed = 0.06f;

    private static WaitForFixedUpdate fixedWait = new WaitForFixedUpdate();

    public GameObject[] particles;

    public void Play(Vector3 StartPosition, Vector3 TargetPosition, Sprite iSprite, Color color) {
		if ( flightRoutine != null ) {
			StopCoroutine ( flightRoutine );
		}

        mRenderer.color = color;		

		flightRoutine = AnimationRoutine(StartPosition, TargetPosition);
        // Activated before StartCoroutine, since Unity cannot start a coroutine on an inactive
        // object.
        gameObject.SetActive ( true );
        StartCoroutine(flightRoutine);
    }

    public void Interrupt () {
        if ( gameObject.activeInHierarchy ) {
            StopAllCoroutines ();
            gameObject.SetActive ( false );
            // Dropping the AnimationEnd subscribers means an interrupted flight never reports an
            // end.
            AnimationEnd = null;
            if ( AnimationReset != null ) {
                AnimationReset ( this );
            }
        }
    }

    IEnumerator AnimationRoutine(Vector3 StartPosition, Vector3 TargetPosition) {
        // Caps the flight at 5 seconds of game time.
        float ForcedFinishTime = Time.time + 5;
        float t = 0;

        // The control point sits up to 3 units left or right of the start at the same height,
        // bending the path sideways.
        Vector3 RadiusPosition = new Vector3(StartPosition.x - UnityEngine.Random.Range(-3f,3f), StartPosition.y, StartPosition.z);

        transform.position = StartPosition;

        // With speed 0.06, t runs 0, 0.06 ... 0.96, which is 17 steps, so the last drawn point
        // lies near the target rather than on it.
        while (t <= 1)
        {
            float xPoint = (1 - t) * (1 - t) * StartPosition.x + 2 * (1 - t) * (t * RadiusPosition.x )+ t * t * TargetPosition.x;
            float yPoint = (1 - t) * (1 - t) * StartPosition.y + 2 * (1 - t) * (t * RadiusPosition.y) + t * t * TargetPosition.y;
            transform.position = new Vector3(xPoint, yPoint, transform.position.z);

            t += speed;

            if ( Time.time > ForcedFinishTime ) {
                break;
            }

            yield return fixedWait;
        }
        if(endCall != null)
        {
            endCall();
            // Cleared so the callback runs once per assignment.
            endCall = null;
        }
        yield return fixedWait;

        if(AnimationEnd != null)
            AnimationEnd(this);
        
        if(AnimationReset != null)
        {
            AnimationReset(this);
        }

        flightRoutine = null;
	}
}

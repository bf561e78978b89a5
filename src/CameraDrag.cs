/*
 * Pans the camera along x by pointer drag within symmetric limits, then lets it coast after
 * release through a decaying slide coroutine; LateUpdate can also step it toward the
 * ExperienceBehaviour object. The static Locked flag blocks drag and release handling, and a
 * shared static box collider can be toggled from anywhere.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;

public class CameraDrag : MonoBehaviour, IPointerDownHandler, IPointerUpHandler, IDragHandler
{
    public Camera mCamera;
    public Transform TargetFocus;
    public CanvasGroup MainCanvasGroup;

    public float limitMinX = -10f;
    public float limitMaxX = 10f;
    public float limitMinY = -10f;
    public float limitMaxY = 10f;

    private Vector3 oldMousePos;

    public float slideForce = 0.3f;
    public float maxSlideMagnitude = 0.15f;
    private Vector2 slideVector;

    public bool followTarget;

    public Collider2D mCollider;
    private bool isDragging;

    public static CameraDrag instance;

    public static BoxCollider2D boxColl;
    /// <summary>
    /// The first instance and the first collider found stay; later Awakes leave them as they are.
    /// </summary>
    private void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
        if (mCamera == null)
        {
            mCamera = Camera.main;
        }
        if (boxColl == null)
        {
            boxColl = GetComponent<BoxCollider2D>();
        }
    }
    private float aspectRatio
    {
        get
        {
            return Screen.width / (float)Screen.height;
        }
    }

    private float pixelDistance
    {
        get
        {
            // World units per screen pixel: the visible width, 2 * orthographicSize * aspect,
            // divided by Screen.width. At 1920x1080 and size 5 that is about 0.0093.
            return aspectRatio * mCamera.orthographicSize / Screen.width * 2f;
        }
    }

    [HideInInspector]
    public Vector2 clampCameraPos
    {
        get
        {
            // Largest centre offset that keeps the view inside limitMaxX and limitMaxY, shrunk by
            // 0.5%. With limitMaxX 10, size 5 and a 16:9 aspect, x is (10 - 8.89) * 0.995, about
            // 1.1.
            return new Vector2(limitMaxX - mCamera.orthographicSize * aspectRatio, limitMaxY - mCamera.orthographicSize) * 0.995f;
        }
    }

    private float MinLimit = 2f;
    private void LateUpdate()
    {
        
       float dist = Mathf.Abs(ExperienceBehaviour.instance.transform.position.x - mCamera.transform.position.x);
        if (followTarget){

            // The step is 0 while the target is within 2.9 units, ramps up to 1 at 3.8 units and
            // stays 1 beyond that. At 3.5 units it is about 0.67 per frame, neither scaled by time
            // nor clamped.
            float followStep = Mathf.InverseLerp(0.3f, 0.6f, Mathf.InverseLerp(MinLimit, 5f, dist));
            if (mCamera.transform.position.x > ExperienceBehaviour.instance.transform.position.x)
            {
                followStep *= -1f;
            }
            mCamera.transform.position = new Vector3(mCamera.transform.position.x + followStep, mCamera.transform.position.y, mCamera.transform.position.z);
        }
    }

    public static bool Locked = false;

    public void EnableFollow()
    {
        followTarget = true;
    }

    public void DisableFollow()
    {
        followTarget = false;
    }
    System.Collections.IEnumerator Slide()
    {
        while (slideVector.magnitude > 0.05f)
        {
            // The slide is subtracted as it is and clamped on both axes. It decays by 5% per
            // frame, so a capped 0.15 slide runs about 22 frames before dropping under 0.05.
            mCamera.transform.position = new Vector3(Mathf.Clamp(mCamera.transform.position.x - slideVector.x, -clampCameraPos.x, clampCameraPos.x),
             Mathf.Clamp(mCamera.transform.position.y - slideVector.y, -clampCameraPos.y, clampCameraPos.y), mCamera.transform.position.z);
            slideVector *= 0.95f;
            yield return null;
        }
        yield return null;
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        isDragging = true;
        oldMousePos = Input.mousePosition;
        slideVector = Vector2.zero;
        // This string-based stop matches the string-based StartCoroutine in OnPointerUp and ends
        // any coast in progress.
        StopCoroutine("Slide");

        if (!TutorialManager.OnMainTutorial && CanvasManager.instance.foodMenu.activeInHierarchy)
            ExperienceBehaviour.instance.hungBehRef.Finish();
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        if (!Locked)
        {
            isDragging = false;
            slideVector *= slideForce;
            if (slideVector.magnitude > maxSlideMagnitude) slideVector = slideVector.normalized * maxSlideMagnitude;
            StartCoroutine("Slide");
        }
    }
    public void OnDrag(PointerEventData eventData)
    {
        if (!Locked)
        {
            Vector3 dtMousePos = Input.mousePosition - oldMousePos;
            oldMousePos = Input.mousePosition;

            mCamera.transform.position = new Vector3(Mathf.Clamp(mCamera.transform.position.x - dtMousePos.x * pixelDistance, -clampCameraPos.x, clampCameraPos.x)
               , mCamera.transform.position.y, mCamera.transform.position.z);

            // The slide tracks recent motion: older drag deltas fade fourfold per event and the
            // new one adds 0.01 per pixel, so a 20 px move adds 0.2.
            slideVector *= 0.25f;
            slideVector += (Vector2)dtMousePos * 0.01f;
        }
    }

    public static void BoxColliderEnabled(bool bcEnable)
    {
        boxColl.enabled = bcEnable;
    }
}

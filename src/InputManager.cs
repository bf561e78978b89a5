/*
 * Turns mouse button presses and releases into tap, hold and swipe events. Presses are split by
 * screen half. While the button is held, hold events fire every frame until a half-swipe direction
 * is chosen. On release, a short, small movement counts as a tap, and a fast, long one fires the
 * four- and eight-direction swipe events.
 */
using UnityEngine;

public class InputManager : MonoBehaviour
{
    /// <summary>
    /// World-space corners of the camera's viewport, set in Start and again whenever
    /// InitializeCorners is called.
    /// </summary>
    public static Vector3 topLeftCorner, botRightCorner;
    [SerializeField]
    public float maxTimeToCountAsSwipe = 1f;

    private float touchStarted = 0;
    private float minDistanceForSwipe;
    private float halfHorizontalScreen;
    private Vector2 mouseStartPosition;
    /// <summary>
    /// It starts true so no hold or half-swipe events fire before the first press; a press sets it
    /// to false.
    /// </summary>
    private bool swipeChosen = true;

    public delegate void DirectionEvent(eSwipeDirection direction);
    public event DirectionEvent fourDirections, fourDirectionsHalfSwipe, eightDirections;
    public delegate void InputEvent();
    public event InputEvent tap, tapRight, tapLeft, touchStart, touchEnd, touchRight, touchLeft, holdRight, holdLeft;


    public static void InitializeCorners()
    {
        topLeftCorner = Camera.main.ViewportToWorldPoint(new Vector3(0, 1, 0));
        botRightCorner = Camera.main.ViewportToWorldPoint(new Vector3(1, 0, 0));
    }
    void OnEnable()
    {
    }
    void Start()
    {
        // Integer division: on a 1080-pixel-wide screen a swipe must exceed 120 pixels, and the
        // halves split at 540.
        minDistanceForSwipe = Screen.width / 9;
        halfHorizontalScreen = Screen.width / 2;
        topLeftCorner = Camera.main.ViewportToWorldPoint(new Vector3(0, 1, 0));
        botRightCorner = Camera.main.ViewportToWorldPoint(new Vector3(1, 0, 0));
    }


    void Update()
    {
        if (Input.GetMouseButtonDown(0))
        {
            mouseStartPosition = Input.mousePosition;
            touchStarted = Time.time;
            if (touchStart != null)
                touchStart();
            if (mouseStartPosition.x < halfHorizontalScreen)
            {
                if (touchLeft != null)
                    touchLeft();
            }
            else
            {
                if (touchRight != null)
                    touchRight();
            }
            swipeChosen = false;
        }
        if (Input.GetMouseButton(0))
        {
            if (!swipeChosen)
            {
                //Swipe
                if (maxTimeToCountAsSwipe > Time.time - touchStarted && Vector2.Distance(mouseStartPosition, Input.mousePosition) > minDistanceForSwipe)
                {
                    // Atan2 measures counterclockwise from +x; 90 minus it gives a clockwise angle
                    // from straight up. A drag to the right goes 0 → 90 (Right), and a drag
                    // down-left goes -135 → 225 (Down), since 225 falls in the Down branch.
                    float angle = Mathf.Atan2(Input.mousePosition.y - mouseStartPosition.y, Input.mousePosition.x - mouseStartPosition.x) * Mathf.Rad2Deg;
                    angle = 90.0f - angle;
                    while (angle < 0.0f)
                        angle += 360.0f;
                    while (angle > 360.0f)
                        angle -= 360.0f;

                    if (fourDirectionsHalfSwipe != null)
                    {
                        // Boundary angles go to the earlier branch, so exactly 45 counts as Up and
                        // exactly 135 as Right.
                        if (angle >= 315.0f || angle <= 45.0f)
                            fourDirectionsHalfSwipe(eSwipeDirection.Up);
                        else if (angle <= 135.0f)
                            fourDirectionsHalfSwipe(eSwipeDirection.Right);
                        else if (angle <= 225.0f)
                            fourDirectionsHalfSwipe(eSwipeDirection.Down);
                        else if (angle <= 315.0f)
                            fourDirectionsHalfSwipe(eSwipeDirection.Left);

                        // Only set when a half-swipe listener exists; once set, hold events stop
                        // for the rest of this press.
                        swipeChosen = true;
                    }
                }
                if (mouseStartPosition.x < halfHorizontalScreen)
                {
                    if (holdLeft != null)
                        holdLeft();
                }
                else
                {
                    if (holdRight != null)
                        holdRight();
                }
            }
        }

        if (Input.GetMouseButtonUp(0))
        {
            if (touchEnd != null)
                touchEnd();
            // Taps need under 0.2 s and less than the swipe distance. A small release between 0.2
            // s and maxTimeToCountAsSwipe fires neither tap nor swipe.
            if (Time.time - touchStarted < .2f && Vector2.Distance(mouseStartPosition, Input.mousePosition) < minDistanceForSwipe)
            {
                if (tap != null)
                    tap();
                if (mouseStartPosition.x < halfHorizontalScreen)
                {
                    if (tapLeft != null)
                        tapLeft();
                }
                else
                {
                    if (tapRight != null)
                        tapRight();
                }
            }
            // This check is independent of the half-swipe, so one drag can fire
            // fourDirectionsHalfSwipe while moving and fourDirections or eightDirections on
            // release.
            if (maxTimeToCountAsSwipe > Time.time - touchStarted && Vector2.Distance(mouseStartPosition, Input.mousePosition) > minDistanceForSwipe)
            {
                float angle = Mathf.Atan2(Input.mousePosition.y - mouseStartPosition.y, Input.mousePosition.x - mouseStartPosition.x) * Mathf.Rad2Deg;
                angle = 90.0f - angle;
                while (angle < 0.0f)
                    angle += 360.0f;
                while (angle > 360.0f)
                    angle -= 360.0f;

                if (fourDirections != null)
                {
                    if (angle >= 315.0f || angle <= 45.0f)
                        fourDirections(eSwipeDirection.Up);
                    else if (angle <= 135.0f)
                        fourDirections(eSwipeDirection.Right);
                    else if (angle <= 225.0f)
                        fourDirections(eSwipeDirection.Down);
                    else if (angle <= 315.0f)
                        fourDirections(eSwipeDirection.Left);
                }

                if (eightDirections != null)
                {
                    // There are eight sectors of 45 degrees centered on each compass direction;
                    // for example, 60 degrees gives UpRight and 340 gives Up.
                    if (angle >= 337.5f || angle <= 22.5f)
                        eightDirections(eSwipeDirection.Up);
                    else if (angle <= 67.5f)
                        eightDirections(eSwipeDirection.UpRight);
                    else if (angle <= 112.5f)
                        eightDirections(eSwipeDirection.Right);
                    else if (angle <= 157.5f)
                        eightDirections(eSwipeDirection.RightDown);
                    else if (angle <= 202.5f)
                        eightDirections(eSwipeDirection.Down);
                    else if (angle <= 247.5f)
                        eightDirections(eSwipeDirection.DownLeft);
                    else if (angle <= 292.5f)
                        eightDirections(eSwipeDirection.Left);
                    else if (angle <= 337.5f)
                        eightDirections(eSwipeDirection.LeftUp);
                }
            }
        }
    }
}

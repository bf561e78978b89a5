/*
 * Moves the pet with one coroutine at a time, tracked in moveEnum. Start picks a random node and
 * begins a random walk. Each walk heads for that node plus a random offset, clamped between MinX
 * and MaxX, then idles 2.5–3 s, picks a new node and restarts through ResumeMoving.
 * CallTargetMovement replaces whatever is running with a straight interpolation to a given point
 * and invokes a callback at the end; CallCenterAxolotl uses it to center the pet. ResumeMoving
 * does nothing once experience has reached the current age's threshold. The "Idle" and "Move Y+"
 * animation flags are toggled around each movement.
 */
using UnityEngine;
using System.Collections;

using System;
using UnityEngine.Events;


public class PetBehaviour : MonoBehaviour
{
    public static PetBehaviour instance;
    public float speed = 1;
    public float MinX = -10f;
    public float MaxX = 10f;
    public Transform[] positionNodes;
    int indexNode;
    /// <summary>
    /// Static and assigned here, but the walk itself steers by Target plus randomOffset.
    /// </summary>
    public static Vector3 newPos;
    public Vector3 startPos;
    public Transform Target;
    public Vector3 randomOffset;
    public Transform CenterPosition;
    public PetData dataRef;
    public UnityEvent OnNewTargetPosition;
    public IEnumerator moveEnum;

    public AxolotlChest Chest;

    void Start() {
        instance = this;
        TriggerNewPosition();
        
        moveEnum = CallRandomWalk();
        StartCoroutine(moveEnum);
    }
    
    /// <summary>
    /// Colors the previous node red and the new one blue. The offset is at most 0.5 units from the
    /// node.
    /// </summary>
    void TriggerNewPosition() {
        indexNode = UnityEngine.Random.Range(0, positionNodes.Length);

        randomOffset = UnityEngine.Random.insideUnitCircle * 0.5f;

        if (Target != null) Target.GetComponent<SpriteRenderer>().color = Color.red;

        Target = positionNodes[indexNode];

        if (Target != null) Target.GetComponent<SpriteRenderer>().color = Color.blue;

        newPos = randomOffset + positionNodes[indexNode].position;

        if (OnNewTargetPosition != null) OnNewTargetPosition.Invoke();
    }
    
    public IEnumerator CallRandomWalk() {
        var t = 0f;
        SpriteController.instance.ChangeAnimationTo("Idle", false);
        SpriteController.instance.ChangeAnimationTo("Move Y+", true);
        // The walk also ends when x lands exactly on MinX or MaxX. Since the clamp below puts x
        // exactly on a bound, reaching an edge ends the walk.
        while (transform.position != Target.position + randomOffset && transform.position.x != MinX && transform.position.x != MaxX) {
            if (CameraDrag.instance.followTarget) break;

            // Step size is 0.03 at a horizontal distance of 4.3 or less and 0.11 at 11 or more,
            // linear in between. For example, at 7.65 units away the step is 0.07 per fixed
            // update.
            float speedValue = Mathf.Lerp(0.03f, 0.11f, Mathf.InverseLerp(4.3f, 11f, Mathf.Abs(transform.position.x - (Target.position + randomOffset).x)));

            Vector2 nextPosition = Vector2.MoveTowards(transform.position, Target.position + randomOffset, speedValue);
            
            transform.position = new Vector3(Mathf.Clamp(nextPosition.x, MinX, MaxX), nextPosition.y, transform.position.z);
            yield return new WaitForFixedUpdate();
        }
        SpriteController.instance.ChangeAnimationTo("Move Y+", false);
        SpriteController.instance.ChangeAnimationTo("Idle", true);
        // After the random wait, a new node is chosen and the walk restarts through ResumeMoving.
        yield return new WaitForSeconds(UnityEngine.Random.Range(2.5f, 3f));
        TriggerNewPosition();
        ResumeMoving();
    }

    /// <summary>
    /// An egg is sent 2 units below the center, an adult 2 above, and any other age to the center
    /// itself.
    /// </summary>
    public void CallCenterAxolotl(Action EndCallBack = null) {
        switch (ExperienceBehaviour.currentAge) {
            case eAxolotlAge.EGG:
                CallTargetMovement(new Vector3(CenterPosition.transform.position.x, CenterPosition.transform.position.y - 2f, CenterPosition.transform.position.z), 0.03f, EndCallBack);
                break;
            case eAxolotlAge.ADULT:
                CallTargetMovement(new Vector3(CenterPosition.transform.position.x, CenterPosition.transform.position.y + 2f, CenterPosition.transform.position.z), 0.03f, EndCallBack);
                break;
            default:
                CallTargetMovement(CenterPosition.transform.position, 0.03f, EndCallBack);
                break;
        }
    }

    public void CallTargetMovement(Vector3 targetPos, float targetSpeed = 0.03f, Action OnEndPath = null) {
        StopMoving();

        // startPos is the Lerp origin for CallTargetWalk, so it must be captured before that
        // coroutine starts.
        startPos = instance.transform.position;

        if (moveEnum != null) StopCoroutine(moveEnum);

        moveEnum = CallTargetWalk(targetPos, targetSpeed, OnEndPath);
        StartCoroutine(moveEnum);
    }

    IEnumerator CallTargetWalk(Vector3 targetPos, float targetSpeed, System.Action OnEndPath) {
        float t = 0f;
        SpriteController.instance.ChangeAnimationTo("Idle", false);
        SpriteController.instance.ChangeAnimationTo("Move Y+", true);
        // t grows by targetSpeed each fixed update, so 0.03 takes 34 steps. The final Lerp at 1
        // lands exactly on the target before the callback runs.
        while (t < 1) {
            t += targetSpeed;

           
            transform.position = Vector3.Lerp(startPos, targetPos, t);
            yield return new WaitForFixedUpdate();
        }

        transform.position = Vector3.Lerp(startPos, targetPos,1f);
        if (OnEndPath != null) OnEndPath.Invoke();
    }

    public void CorrectPositionVertical() {
        transform.rotation = Quaternion.Lerp(transform.rotation, Quaternion.identity, Time.deltaTime);
    }

    public void StopMoving() {
        // Stops whichever coroutine moveEnum currently holds and shows the idle animation.
        StopCoroutine(moveEnum);

        SpriteController.instance.ChangeAnimationTo("Move Y+", false);
        SpriteController.instance.ChangeAnimationTo("Idle", true);
    }

    public void ResumeMoving() {
        // The index is the current age's int value. Once the threshold is met the pet stays where
        // it is.
        if (ExperienceBehaviour.experienceValue >= ExperienceBehaviour.experienceNedded[(int)ExperienceBehaviour.currentAge]) return;

        startPos = transform.position;

        if (moveEnum != null) StopCoroutine(moveEnum);

        moveEnum = CallRandomWalk();
        StartCoroutine(moveEnum);
    }
}

/*
 * Runs ExperienceBehaviour's WaitForBFD coroutine on this component, so the coroutine is tied to
 * this object's lifetime.
 */
using UnityEngine;

public class ActivateEvolutionAnimation : MonoBehaviour
{

    public void ActivateAnimation()
    {

        StartCoroutine(ExperienceBehaviour.instance.WaitForBFD());


    }
}

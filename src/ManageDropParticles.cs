/*
 * Lets the player drag a showerhead whose water particles clean the pet. Pressing starts the
 * particles and cancels any pending shutdown, dragging follows the pointer horizontally at the
 * pet's height plus offset, and releasing stops them and calls CleanBehaviour.Finish three seconds
 * later. Particles reaching the trigger always scrub the dirt layers, but raise the clean value at
 * most once per second through the canParticle gate that Update reopens.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class ManageDropParticles : MonoBehaviour, IPointerDownHandler, IPointerUpHandler, IDragHandler
{
    public ShowerheadBehaviour showerheadBehaviour;
    public ParticleSystem ps;
    public float offset;
    bool canParticle;
    float nextParticleTime;
    object cleanTimer;

    void OnEnable()
    {
        ps.Stop();
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        // Cancels a DisableShowerhead wait left from an earlier release, so a quick re-press keeps
        // the shower running.
        StopAllCoroutines();
        ps.Play();
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        StartDisableCoroutine();
        SpriteController.instance.ChangeAnimationTo("Wash", false);
        ps.Stop();
    }

    public void OnDrag(PointerEventData eventData)
    {
        var worldPoint = Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, PetBehaviour.instance.transform.position.y + offset, Camera.main.nearClipPlane + 4.7f));
        this.transform.position = new Vector3(worldPoint.x, PetBehaviour.instance.transform.position.y + offset, worldPoint.z);
    }

    void Update()
    {
        ParticleTimer();
    }

    private void OnParticleTrigger()
    {
        // get the particles which matched the trigger conditions this frame
        System.Collections.Generic.List<ParticleSystem.Particle> enter = new System.Collections.Generic.List<ParticleSystem.Particle>();
        int numEnter = ps.GetTriggerParticles(ParticleSystemTriggerEventType.Enter, enter);

        // iterate through the particles which entered the trigger
        for (int i = 0; i < numEnter; i++)
        {
            ParticleSystem.Particle p = enter[i];
            // A particle that hits is cut to 0.1 s of life so it vanishes soon after contact.
            p.remainingLifetime = 0.1f;

            if (canParticle)
            {
                SpriteController.instance.ChangeAnimationTo("Wash", true);
                int sound = Random.Range(0, 3);
                AudioManager.instance.PlaySound((eSoundClips)sound);

                //Capped Clean
                if (CleanBehaviour.cleanValue + CleanBehaviour.instance.cleanGain < 100)
                {
                    if (!PlayerPrefs.HasKey(TutorialManager.firstTutorialKey))
                    {
                        CleanBehaviour.instance.cleanTimer.AddValue(20);
                        ParticleManager.instance.SpawnExperience(1);
                    }
                    else
                    {
                        CleanBehaviour.instance.cleanTimer.AddValue(17);
                        ParticleManager.instance.SpawnExperience(1);

                    }
                }
                else
                {
                    CleanBehaviour.instance.cleanTimer.AddValue(100);
                    FirstTutorial.instance.PlayStep(eTutorialStep.TURN_OFF_SHOWER);

                }

                canParticle = false;
            }

            // Scrubbing runs for every entering particle: ten hits in one second scrub ten times
            // but raise the clean value once.
            if (!PlayerPrefs.HasKey(TutorialManager.firstTutorialKey))
            {
                showerheadBehaviour.cleanValue = 0.20f;
            }
            else
            {
                showerheadBehaviour.cleanValue = 0.1f;
            }


            showerheadBehaviour.Dirt(showerheadBehaviour.babyDirt);
            showerheadBehaviour.Dirt(showerheadBehaviour.childDirt);
            showerheadBehaviour.Dirt(showerheadBehaviour.adultDirt);
            // Particle is a struct, so the edited copy is written back to the list before the list
            // goes back to the system.
            enter[i] = p;
        }

        // re-assign the modified particles back into the particle system
        ps.SetTriggerParticles(ParticleSystemTriggerEventType.Enter, enter);
    }

    void StartDisableCoroutine()
    {
        StartCoroutine(DisableShowerhead());
    }

    System.Collections.IEnumerator DisableShowerhead()
    {
        yield return new WaitForSeconds(3f);
        CleanBehaviour.instance.Finish();
    }

    void ParticleTimer()
    {
        if (nextParticleTime < Time.time)
        {
            canParticle = true;
            nextParticleTime = Time.time + 1f;
        }
    }
}

using UnityEngine;

/// <summary>
/// Emits bursts of one-off particles (egg taps, item reveal sparks) where they are asked for.
/// </summary>
public class ParticleEmitterController : MonoBehaviour
{
    public enum eParticleType
    {
        EggTap,
        Spark
    }

    public static ParticleEmitterController instance;
    // One system per eParticleType, in its order.
    public ParticleSystem[] systems;

    void Awake()
    {
        instance = this;
    }

    public void EmmitAtPosition(eParticleType type, Vector3 position, int count, bool clearFirst)
    {
        ParticleSystem system = systems[(int)type];
        if (clearFirst)
        {
            system.Clear();
        }
        system.transform.position = position;
        system.Emit(count);
    }
}

/*
 * Spins the rigidbody about its local X axis while an arrow key is held, and each frame passes its
 * clamped spin rate to a material.
 */
using UnityEngine;

public class ExampleWheelController : MonoBehaviour
{
    public float acceleration;
    public Renderer motionVectorRenderer;

    Rigidbody m_Rigidbody;

    void Start()
    {
        m_Rigidbody = GetComponent<Rigidbody>();
        // Raises Unity's default angular speed cap so the torque can keep spinning it up.
        m_Rigidbody.maxAngularVelocity = 100f;
    }



    void Update()
    {
        if (Input.GetKey(KeyCode.UpArrow))
            m_Rigidbody.AddRelativeTorque(new Vector3(-1f * acceleration, 0f, 0f), ForceMode.Acceleration);
        else if (Input.GetKey(KeyCode.DownArrow))
            m_Rigidbody.AddRelativeTorque(new Vector3(1f * acceleration, 0f, 0f), ForceMode.Acceleration);

        // An angular velocity x of -10 gives 0.1; beyond ±25 the clamp holds it at ±0.25.
        float motion = -m_Rigidbody.angularVelocity.x / 100f;

        if (motionVectorRenderer)
        {
            motionVectorRenderer.material.SetFloat(Uniforms._MotionAmount, Mathf.Clamp(motion,-.25f,.25f));


        }
    }

    static class Uniforms
    {
        internal static readonly int _MotionAmount = Shader.PropertyToID("_MotionAmount");
    }
}

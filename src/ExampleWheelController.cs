/*
 * Spins a rigidbody wheel about its local X axis while Up or Down is held, then feeds its spin
 * rate, scaled and clamped, into a motion-amount shader property on an optional renderer.
 */
using UnityEngine;

public class ExampleWheelController : MonoBehaviour {
    private Rigidbody m_Rigidbody;
    public float acceleration;
    public Renderer motionVectorRenderer;

    void Start() {
        m_Rigidbody = GetComponent<Rigidbody>();
        // Raises Unity's low default cap so the wheel can spin up to 100 rad/s.
        m_Rigidbody.maxAngularVelocity = 100;
    }

    void Update() {
        if (Input.GetKey(KeyCode.UpArrow)) {
            m_Rigidbody.AddRelativeTorque(new Vector3(-1 * acceleration, 0, 0), ForceMode.Acceleration);
        } else if (Input.GetKey(KeyCode.DownArrow)) {
            m_Rigidbody.AddRelativeTorque(new Vector3(1 * acceleration, 0, 0), ForceMode.Acceleration);
        }

        // Dividing by 100 maps full speed to about ±1, so -20 rad/s gives 0.2, which stays inside
        // the ±0.25 clamp below.
        float r = -m_Rigidbody.angularVelocity.x / 100;
        if (motionVectorRenderer) {
            motionVectorRenderer.material.SetFloat(Uniforms._MotionAmount, Mathf.Clamp(r, -0.25f, 0.25f));
        }
    }

    static class Uniforms {
        internal static readonly int _MotionAmount = Shader.PropertyToID("_MotionAmount");
    }
}

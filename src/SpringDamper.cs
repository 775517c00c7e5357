using UnityEngine;

[System.Serializable]
public class SpringDamper : MonoBehaviour {
    public Transform Target;
    public Transform SpringObj;
    public Rigidbody SpringRB;
    public float SpringForce;
    public float Drag;
    public Vector3 LocalDistance;
    public Vector3 LocalVelocity;
    public SpringDamper() {
    }
    /// <summary>
    /// Runs every physics step, so both forces act at the fixed timestep.
    /// </summary>
    public void FixedUpdate() {
        LocalDistance = SpringObj.InverseTransformDirection(Target.position - SpringObj.position);
        SpringRB.AddRelativeForce(LocalDistance.x * SpringForce, LocalDistance.y * SpringForce, LocalDistance.z * SpringForce);
        // Distance and velocity are expressed in SpringObj's local axes because AddRelativeForce
        // applies force along the body's own axes; damping is opposite, scaled by Drag.
        LocalVelocity = SpringObj.InverseTransformDirection(SpringRB.velocity);
        SpringRB.AddRelativeForce(-LocalVelocity.x * Drag, -LocalVelocity.y * Drag, -LocalVelocity.z * Drag);
    }
    public void Main() {
    }
}

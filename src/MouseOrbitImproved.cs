/*
 * Orbits the camera around target with the mouse, zooms with the scroll wheel and pulls the camera
 * closer when geometry blocks the view, all in LateUpdate after the target has moved.
 */
using UnityEngine;

[AddComponentMenu("Camera-Control/Mouse Orbit with zoom")]

public class MouseOrbitImproved : MonoBehaviour {

	public Transform target;
	public float distance = 5.0f;
	public float xSpeed = 120.0f;
	public float ySpeed = 120.0f;
	
	public float yMinLimit = -20f;
	public float yMaxLimit = 80f;
	public float distanceMin = .5f;
	public float distanceMax = 15f;
	
	private Rigidbody rigidbody;
	
	float x = 0.0f;
	float y = 0.0f;
	
	// Use this for initialization
	void Start () {
		Vector3 angles = transform.eulerAngles;
		x = angles.y;
		y = angles.x;
		
		rigidbody = GetComponent<Rigidbody>();
		
		// Make the rigid body not change rotation
		if (rigidbody != null)
		{
			rigidbody.freezeRotation = true;
		}
	}
	
	void LateUpdate () {
		if (target)
		{
		    // Yaw speed grows with distance: at distance 5, one unit of Mouse X turns 120 × 5 ×
		    // 0.02 = 12 degrees, while pitch moves 2.4 degrees per unit.
		    x += Input.GetAxis("Mouse X") * xSpeed * distance * 0.02f;
		    y -= Input.GetAxis("Mouse Y") * ySpeed * 0.02f;
			
			y = ClampAngle(y, yMinLimit, yMaxLimit);
			
			Quaternion rotation = Quaternion.Euler(y, x, 0);
			
		   	distance = Mathf.Clamp(distance - Input.GetAxis("Mouse ScrollWheel")*5, distanceMin, distanceMax);

			RaycastHit hit;
			if (Physics.Linecast (target.position, transform.position, out hit)) 
			{
				// The shortened value is stored back into distance and stays until scrolling
				// changes it.
				distance = hit.distance;
			}
			Vector3 negDistance = new Vector3(0.0f, 0.0f, -distance);
			Vector3 position = rotation * negDistance + target.position;
			
			transform.rotation = rotation;
			transform.position = position;
		}
	}
	
	/// <summary>
	/// Wraps once by 360 and then clamps; for example 400 becomes 40, which lies inside the range
	/// −20 to 80.
	/// </summary>
	public static float ClampAngle(float angle, float min, float max) {
		if (angle < -360)
		angle += 360;
		if (angle > 360)
		angle -= 360;
		return Mathf.Clamp (angle, min, max);
	}
}

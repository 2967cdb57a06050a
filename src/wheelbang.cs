/*
 * Places a wheel mesh to match a WheelCollider. Each frame it casts down from the collider's
 * centre over the suspension distance plus the radius. The wheel sits one radius above the hit, or
 * at full suspension drop if nothing is hit. It is then oriented by the steer angle and the spin
 * built up so far.
 */
using UnityEngine;
public class wheelbang : MonoBehaviour {


	private float rotationValue;
	public WheelCollider CorrespondingCollider;

	void Start () {}

	void Update () {
	
		RaycastHit hit;
		Vector3 wheelPosition = CorrespondingCollider.transform.TransformPoint(CorrespondingCollider.center);

		if ( Physics.Raycast(wheelPosition, -CorrespondingCollider.transform.up, out hit, CorrespondingCollider.suspensionDistance + CorrespondingCollider.radius))
		{
			transform.position = hit.point + (CorrespondingCollider.transform.up * CorrespondingCollider.radius);
		}
		else
		{
			transform.position = wheelPosition - (CorrespondingCollider.transform.up * CorrespondingCollider.suspensionDistance);
		}
		transform.rotation = CorrespondingCollider.transform.rotation * Quaternion.Euler(rotationValue, CorrespondingCollider.steerAngle, 90.0f);
		
		// Multiplying rpm by 6 converts revolutions per minute to degrees per second (360/60), and
		// deltaTime turns that into this frame's spin.
		rotationValue += CorrespondingCollider.rpm * 6 * Time.deltaTime;
	}
}

/*
 * Rotates the object about its local up axis at spinSpeed degrees per second, and SpinLeft,
 * SpinRight and StopSpinning set that speed to 4, -4 and 0.
 */
using UnityEngine;

[AddComponentMenu("2D Toolkit/Demo/tk2dDemoButtonController")]
public class tk2dDemoButtonController : MonoBehaviour
{
	float spinSpeed;

	// Update is called once per frame
	void Update ()
	{
		transform.Rotate(Vector3.up, spinSpeed * Time.deltaTime);
	}

	void SpinLeft() {
		spinSpeed = 4.0f;
	}

	void SpinRight() {
		spinSpeed = -4.0f;
	}

	void StopSpinning() {
		spinSpeed = 0.0f;
	}
}

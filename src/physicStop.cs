/*
 * Freezes and resumes a Rigidbody with the global pause. When GameData.isStop turns on, it saves
 * the velocity and angular velocity and makes the body kinematic. When isStop turns off, it
 * restores both. hasSave makes each transition run once.
 */
using UnityEngine;

public class physicStop : MonoBehaviour {

	Vector3 saveVelocity;
	Vector3 saveAngleVelocity;
	bool hasSave = false;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {

		if (GameData.isStop == true && hasSave == false) 
		{
			hasSave = true;
			saveVelocity = rigidbody.velocity;
			saveAngleVelocity = rigidbody.angularVelocity;
			rigidbody.isKinematic =true;

            Debug.Log("dsfsdfd");
		}

		if(GameData.isStop == false && hasSave == true)
		{
			rigidbody.isKinematic = false;

			hasSave = false;
			rigidbody.velocity = saveVelocity;
			rigidbody.angularVelocity = saveAngleVelocity;
		}

	
	}

	void FixUpdate()
	{
	}
}

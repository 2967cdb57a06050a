using UnityEngine;

public class AutoLan : MonoBehaviour {
	

	public float speed=20;
	float angle=220;
	int dir=1;
	// Use this for initialization
	void Start () {
		angle=Random.Range(220,300);
	}
	
	// Update is called once per frame
	void Update () {
		// Sweeps the yaw between 220 and 300 degrees at speed degrees per second, reversing at
		// each end.
		transform.localRotation=Quaternion.Euler(new Vector3(0,angle,0));
		if(angle<220)
		{
			dir=1;
			angle=220;
		}
		if(angle>300)
		{
			dir=-1;
			angle=300;
		}
		angle+=dir*speed*Time.deltaTime;
	}
	
}

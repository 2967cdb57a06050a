/*
 * Places the camera at godPoint's height, with its x and z kept within changeValue of godPoint. It
 * then pulls the camera in to any obstacle between it and the target, and aims it at the target.
 * Nothing happens until SetIn has been called and isGod is set.
 */
using UnityEngine;

public class CameraFollow : MonoBehaviour {
	
	public GameObject target;
	public GameObject godPoint;

	public bool isGod;
	bool hasPoint;

	public float changeValue=1;

	void Start () {
	}
	public void SetIn()
	{
		hasPoint=true;
	}
	
	// Update is called once per frame
	void LateUpdate () {
		if(hasPoint && isGod)
		{
			Vector3 targetPoint=Vector3.zero;
			targetPoint.y=godPoint.transform.position.y;
			targetPoint.x=transform.position.x;
			targetPoint.z=transform.position.z;
			if(transform.position.x-godPoint.transform.position.x>changeValue)
			{
				targetPoint.x=godPoint.transform.position.x+changeValue;
			}
			if(transform.position.x-godPoint.transform.position.x<-changeValue)
			{
				targetPoint.x=godPoint.transform.position.x-changeValue;
			}

			if(transform.position.z-godPoint.transform.position.z>changeValue)
			{
				targetPoint.z=godPoint.transform.position.z+changeValue;
			}	
			if(transform.position.z-godPoint.transform.position.z<-changeValue)
			{
				targetPoint.z=godPoint.transform.position.z-changeValue;
			}


			RaycastHit hitInfo;
			Debug.DrawLine(targetPoint,target.transform.position);
			if(Physics.Linecast(target.transform.position,targetPoint, out hitInfo) )
			{
				// Hits on anything under the target's own root are ignored, so the target's
				// colliders never pull the camera in.
				if(hitInfo.collider.gameObject.transform.root.gameObject!=target)
				{
					targetPoint = hitInfo.point;
				}
			} 
			transform.position=targetPoint;
			transform.LookAt(target.transform);
		}
	}
}

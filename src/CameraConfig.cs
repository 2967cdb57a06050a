using UnityEngine;

public class CameraConfig : MonoBehaviour {

	// Use this for initialization
	void Start () {
		// Forces a 1.6666 width-to-height ratio whatever the screen's shape.
		camera.aspect=1.6666f;

	}
	
	// Update is called once per frame
	void Update () {
	
	}
}

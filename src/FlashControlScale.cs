using UnityEngine;
using System.Collections;

public class FlashControlScale : MonoBehaviour {
	
	public Vector3 localScale;
	
	private int i=5;
	
	public int flashSpeed=10;
	
	public float scale=0.8f;
	
	public float deltaTime = 0.5f;
	
	
	
	// Use this for initialization
	void Start () {
		localScale = this.gameObject.transform.localScale;
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	/// <summary>
	/// Nothing in this class starts these coroutines, and flash() called as a plain method only
	/// builds an iterator without running it.
	/// </summary>
	IEnumerator loop(){
		while(true){
			yield return new WaitForSeconds(deltaTime*1);
			Debug.Log("Loop");
			flash();
		}
	}
	
	IEnumerator flash(){
		Debug.Log ("scale");
		
		yield return new WaitForSeconds(deltaTime);
		
		Debug.Log("Local");
		
		yield return new WaitForSeconds(deltaTime);
		
		
	}
	
}

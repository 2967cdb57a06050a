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
		StartCoroutine(loop());
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	/// <summary>
	/// Started by Start: every deltaTime the object shrinks to scale times its size, then grows back.
	/// </summary>
	IEnumerator loop(){
		while(true){
			yield return new WaitForSeconds(deltaTime);
			Debug.Log("Loop");
			yield return StartCoroutine(flash());
		}
	}
	
	IEnumerator flash(){
		this.gameObject.transform.localScale = localScale * scale;
		Debug.Log ("scale");
		
		yield return new WaitForSeconds(deltaTime);
		
		this.gameObject.transform.localScale = localScale;
		Debug.Log("Local");
		
		yield return new WaitForSeconds(deltaTime);
		
		
	}
	
}

/*
 * Blinks a sprite between full and half opacity while flashing is on, using a frame counter
 * advanced in Update, and shifts its own object sideways according to an attach flag.
 */
using UnityEngine;

public class FlashControl : MonoBehaviour {
	
	private Color lightColor;
	private Color darkColor;

	public tk2dSprite flashSprite;				
	
	public bool inFlashing;
	
	/// <summary>
	/// Wraps modulo FlashSpeed; StartFlash and StopFlash both reset it to 0, so a new flash always
	/// begins on the opaque frame.
	/// </summary>
	private int frame=5;
	
	public int FlashSpeed=10;

	
	private static FlashControl instance = null;
	
	public static FlashControl GetInstance()
	{
		return instance;
	}
	
	// Use this for initialization
	void Awake () {
		instance = this;
		lightColor = new Color(1f, 1f, 1f, 1f);
		darkColor = new Color(1f, 1f, 1f, 0.5f);
	}
	
	// Update is called once per frame
	void Update () {
		
		// Colours are written only on two frames of each cycle; with FlashSpeed 10, frame 0 sets
		// opaque and frame 10/2 = 5 sets half alpha, so each phase holds for five frames.
		if (inFlashing) {
			if(frame==0)
			{
				flashSprite.color = lightColor;
				
				                                                    
			}
			else if(frame==FlashSpeed/2)
			{
				flashSprite.color = darkColor;
				
				
			}
			frame++;
			frame=frame%FlashSpeed;
			                                         
		}
	}
	
	public void StartFlash(){
		frame=0;
		inFlashing=true;
	}
	
	public void StopFlash(){
		frame=0;
		inFlashing=false;
	}
	
	public void SetAttachState(bool isAttach) {
		if (isAttach) {
			this.gameObject.transform.localPosition = new Vector3 (0.1f, this.gameObject.transform.localPosition.y, this.gameObject.transform.localPosition.z);
			} else {
			this.gameObject.transform.localPosition = new Vector3 (0.19f, this.gameObject.transform.localPosition.y, this.gameObject.transform.localPosition.z);
		}
	}

	public void SetAttachState() {
		}











}

/*
 * Ends the round when an object named "Car" collides with this one, playing the hit sound if
 * enabled, and vibrates the device.
 */
using UnityEngine;

public class JingtaiBody : MonoBehaviour {
	
	public AudioSource hitSound;
	
	void OnCollisionEnter(UnityEngine.Collision collision)
		{
		
		if(collision.gameObject.name=="Car"){
			
			GameData.isGameOver=true;
			
			if(GameData.isOnSound){
				
				hitSound.volume = GameData.soundValue;
				
				hitSound.Play();
				
			}
			
			Handheld.Vibrate();
			
		}
		
		}
}

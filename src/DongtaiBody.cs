using UnityEngine;

public class DongtaiBody : MonoBehaviour {

	public AudioSource hitSound;

	bool hasHit;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnCollisionEnter(Collision collision)  
    {  
		// Matches the truck by the name Car.Awake gives it; only the first hit costs 3 from
		// gameTime.
		if(!hasHit&&collision.gameObject.name=="Car")
		{
			GameData.gameTime-=3;
			if(GameData.isOnSound)
			{
				hitSound.volume = GameData.soundValue;
				hitSound.Play();
			}
			hasHit=true;
		}
		      
  	}
}

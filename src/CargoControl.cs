/*
 * Each frame this flags game over if the cargo tips far from upright. It marks the cargo unloaded
 * when it lies within 0.35 of the unload area's centre at floor height, or at a stacked height
 * when there are several cargos.
 */
using UnityEngine;

public class CargoControl : MonoBehaviour {

	public bool unloaded;

	public float distance;
	public UnloadCargoAreaControl unlockCargoArea;

	public Vector3 tempPosition;
	float limitDistance=0.35f;

	void Start () {
		unlockCargoArea=UnloadCargoAreaControl.GetInstance();
	}
	
	// Update is called once per frame
	void Update () {
		// A transform.up.y below 0.1 means the cargo is tilted by more than about 84 degrees.
		if(transform.up.y<0.1f)
		{
			GameData.isGameOver=true;
		}
		
    	tempPosition = unlockCargoArea.gameObject.transform.position;
		tempPosition.y=0.57f;
		distance = Vector3.Distance(gameObject.transform.position,tempPosition);
		if(distance<limitDistance)
        {
            unloaded = true;
        }
        else
        {
            unloaded = false;
        }
		
		// With more than one cargo, a cargo resting on another also counts when it is near height
		// 1.62.
		if(!unloaded&&Car.GetInstance().cargoControls.Length>1)
		{
			tempPosition.y=1.62f;
			distance = Vector3.Distance(gameObject.transform.position,tempPosition);
			if(distance<limitDistance)
	    	{
	        	unloaded = true;
	    	}
		}
		


		
	}
	 void OnCollisionEnter(Collision collision)  
    {  
  
        if (collision.gameObject.name.Equals("")==true)
        {  
           
        }  
        else if (collision.gameObject.name.Equals("")==true)  
        {  
             
        }  
		
	}
}

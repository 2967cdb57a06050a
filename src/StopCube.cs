/*
 * Tracks which vehicle sits in a trigger zone. A collider named CarCollider or TrailerCollider
 * that enters records its root object. time then counts up the seconds spent inside while the game
 * is not paused. Either collider leaving clears both values.
 */
using UnityEngine;

public class StopCube : MonoBehaviour {
	public float time =0;
    public GameObject hitObject;
	
	void Start () {
	}

	void Update () {
        if (GameData.isStop == false && hitObject !=null)
        {
            time += Time.deltaTime;
        }
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.name == "CarCollider" 
            || other.gameObject.name == "TrailerCollider")
        {
            hitObject = other.gameObject.transform.root.gameObject;
        }
        
    }

    void OnTriggerExit(Collider other)
    {
        if(other.gameObject.name == "CarCollider" 
            || other.gameObject.name == "TrailerCollider")
        {
            time = 0;
            hitObject = null;
        }

    }

    
}

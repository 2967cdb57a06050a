/*
 * Scrolls the arrow material's texture upward by a quarter each time a countdown of speedInterval
 * seconds runs out, wrapping back to 0 at 1, so four steps make one cycle.
 */
using UnityEngine;

public class ArrowControl : MonoBehaviour {

	public Material arrow;
	public float speedInterval; 
	public float currentTime;
	public Vector2 materialOffset;

	bool moveMaterial;

	static ArrowControl instance = null;

	public static ArrowControl GetInstance()
	{
		return instance;
	}

	void Awake()
	{
		// Only the first instance is registered and resets the offset.
		if(instance==null)
		{

			instance=this;
			moveMaterial=true;
			materialOffset=Vector2.zero;
			arrow.mainTextureOffset=materialOffset;
		}
		currentTime=speedInterval;
	}

	// Update is called once per frame
	void Update () {
		currentTime-=Time.deltaTime;
		if(currentTime<0)
		{
			if(moveMaterial)
			{
				materialOffset.y+=0.25f;
				if(materialOffset.y>=1)
				{

					materialOffset.y=0;
				}
				arrow.mainTextureOffset= materialOffset;
			}
			currentTime=speedInterval;
		}

	}
}

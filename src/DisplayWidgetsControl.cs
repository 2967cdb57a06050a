/*
 * Shows a sequence of widgets one at a time by scaling the others to zero. Each click on the first
 * button moves on to the next widget, and a click on the last widget destroys this object.
 */
using UnityEngine;

public class DisplayWidgetsControl : MonoBehaviour {

	public GameObject[] widgets;

	public tk2dUIItem[] buttons;
	int currentWidget=0;

	float time=0.5f;

	void OnEnable()
	{
		buttons[0].OnClick += OnDestroyDisplay;
	}

	void OnDisable()
	{
		buttons[0].OnClick -= OnDestroyDisplay;
	}
	// Use this for initialization
	void Start () {
		// Widget 0 keeps its scale, so it shows first.
		for(int i=1;i< widgets.Length;i++)
		{
			widgets[i].transform.localScale=Vector3.zero;
		}
	}
	
	// Update is called once per frame
	void Update () {
	}

	private void OnDestroyDisplay()
	{
		if(currentWidget==widgets.Length-1)
		{
			widgets[currentWidget].transform.localScale=Vector3.one;
			Destroy(gameObject);
		}
		else
		{
			widgets[currentWidget].transform.localScale=Vector3.zero;
			currentWidget++;
			widgets[currentWidget].transform.localScale=Vector3.one;
		}
	}
	
}

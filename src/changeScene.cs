using UnityEngine;
using System.Collections;

public class changeScene : MonoBehaviour {

	public static string  changeSceneName = "sad";

	AsyncOperation async;
	public tk2dTextMesh text;
	// Use this for initialization
	void Start () 
	{
		StartCoroutine (loadScene ());
	
	}

	IEnumerator loadScene()
	{
		// Loads the scene named by the static changeSceneName, which must be set before this scene
		// starts.
		async = Application.LoadLevelAsync (changeSceneName);
		yield return async;

	}



	// Update is called once per frame
	void Update () {
		// Shows raw progress as a float, for example 0.9.
		text.text = string.Empty + async.progress;
		text.Commit ();
	}
}

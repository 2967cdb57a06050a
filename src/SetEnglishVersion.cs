using UnityEngine;

/// <summary>
/// Start and Update are empty, so this component currently does nothing.
/// </summary>
public class SetEnglishVersion : MonoBehaviour {

    tk2dSprite sprite;

	// Use this for initialization
	void Start () {
	}

	// Update is called once per frame
	void Update () {
	}
}

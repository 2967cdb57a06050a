/*
 * Controls the in-game pause menu. Show activates it, sets GameData.isStop and pops it in with an
 * iTween scale. Hide stops the tween, collapses the menu and clears isStop. The back and
 * choose-level buttons go through GameData loaders; retry resets GameData and reloads the current
 * scene.
 */
using UnityEngine;

public class StopMenu : MonoBehaviour {
    public tk2dUIItem continueButton;
    public tk2dUIItem chooseButton;
    public tk2dUIItem retryButton;
    public tk2dUIItem backButton;

    public tk2dSprite textSprite;
	public tk2dUIToggleButton stopButton;

    void OnEnable()
    {
        backButton.OnClick += GameData.LoadStartSurface;
        chooseButton.OnClick += GameData.LoadChooseLevel;


    }


    void OnDisable()
    {
        backButton.OnClick -= GameData.LoadStartSurface;
        chooseButton.OnClick -= GameData.LoadChooseLevel;
    }


	// Use this for initialization
	void Start () {
        // These two handlers are added once in Start, not in OnEnable, so they stay attached while
        // the menu is hidden and shown again.
        continueButton.OnClick += ContinueGame;
        retryButton.OnClick += OnReset;
        // The menu starts collapsed and inactive until Show is called.
        transform.localScale = new Vector3(0, 0, 1);
        gameObject.active = false;
    }
	
	// Update is called once per frame
	void Update () {
	}

    void OnReset()
    {
        GameData.Reset();
        Application.LoadLevel(Application.loadedLevelName);
    }

    public void Show()
    {
        gameObject.active = true;

        transform.localScale = new Vector3(1, 1, 1);
        GameData.isStop = true;
        iTween.ScaleTo(gameObject, iTween.Hash("name", "stopmenu", "time", 0.3, "x", 1, "y", 1, "EaseType", "easeOutBack"));
    }

    void ContinueGame()
    {
       
        // Continue sets the pause toggle button's IsOn.
        stopButton.IsOn = true;
    }

    public void Hide()
    {
        iTween.Stop(gameObject);
        transform.localScale = new Vector3(0, 0, 1);
        gameObject.active = false;
        GameData.isStop = false;

    }
}

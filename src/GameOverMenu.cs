/*
 * Shows the game-over panel once per scene, either when GameData.isGameOver is set or when the
 * shared game time reaches zero. Showing it pauses the round, scales the panel in and can play a
 * sound after half a second. The buttons reload the level or leave for other scenes, and isOn
 * keeps Update from showing the panel again.
 */
using UnityEngine;

public class GameOverMenu : MonoBehaviour {
	
	public tk2dUIItem chooseButton;
	
	public tk2dUIItem retryButton;
	
	public tk2dUIItem backButton;
	
	public tk2dSprite textSprit;
	
	public AudioSource gameOverSound;
	
	public bool isOn;
	
	void OnEnable(){
		
		backButton.OnClick+=GameData.LoadStartSurface;
		
		chooseButton.OnClick+=GameData.LoadChooseLevel;
		
	}
	
	void OnDisable(){
		
		backButton.OnClick-=GameData.LoadStartSurface;
		
		chooseButton.OnClick-=GameData.LoadChooseLevel;
		
	}
	// Use this for initialization
	void Start () {
		
		this.transform.localScale = new Vector3(0,0,1);
		
		retryButton.OnClick+=OnReSet;
	}
	
	void OnReSet(){
		
		GameData.InstantiateLoading();
		
		// currentLevel is unchanged here, so this reloads the same level three seconds after the
		// loading object appears.
		StartCoroutine(GameData.WaitAndLoadLevel(3f));	
	}
	
	// Update is called once per frame
	void Update () {
		
		if(GameData.isGameOver && !isOn){
			
			Show();
			
			isOn = true;
			
			if(GameData.isOnBgm){
				
				// A MoveTo call is used here only for its oncomplete callback, which calls
				// PlayGameOverSound after 0.5 s. The sound is gated by the music setting and uses
				// the music volume.
				iTween.MoveTo(this.gameObject,iTween.Hash("name","playGameOverSound","time",0.5,"oncomplete","PlayGameOverSound"));
				
			}
			
		}
		
		if(GameData.gameTime <= 0 && !isOn){
			
			Show();
			
			isOn =true;
			
			// Setting the flag on timeout makes GameMain stop the music and freeze the countdown
			// as well.
			GameData.isGameOver = true;
			
			if(GameData.isOnBgm){
				
				iTween.MoveTo(this.gameObject,iTween.Hash("name","playGameOverSound","time",0.5,"oncomplete","PlayGameOverSound"));
				
			}
			
		}
	}
	
	public void PlayGameOverSound(){
		
		gameOverSound.volume = GameData.bgmValue;
		
	  	gameOverSound.loop = false;
		
		gameOverSound.Play();
		
	}
	
	public void Show(){
		
		Instantiate(Resources.Load("housead"));
		
		this.transform.localScale = new Vector3(0,0,1);
		
		// Pausing with this flag halts GameMain's countdown.
		GameData.isStop = true;
		
		iTween.ScaleTo(this.gameObject,iTween.Hash("name","gameovermenu","time",0.5,"x",1, "y",1,  "EaseType","easeOutBack"));
		
	}
	
	
	public void Hide(){
		
		iTween.StopByName("gameovermenu");
		
		this.transform.localScale = new Vector3(0,0,1);
		
		GameData.isStop = false;
		
	}
	
	
}

/*
 * Presents the win screen. It grades the remaining time against the star thresholds, pops in up to
 * three stars with a chime of rising pitch, reveals the buttons once the last star is shown and
 * saves the best grade to PlayerPrefs. iTween delays with oncomplete callbacks, which name methods
 * on this object, sequence the whole reveal. The buttons replay the level, advance to the next one
 * or leave for other scenes.
 */
using UnityEngine;

public class GameWinMenu : MonoBehaviour
{
	public GameObject s1;
	
	public GameObject s2;
	
	public GameObject s3;
	
	public tk2dUIItem nextButton;
	
	public tk2dUIItem backButton;
	
	public tk2dUIItem resetButton;
	
	public tk2dUIItem chooseButton;
	
	/// <summary>
	/// This is the delay before the buttons appear. It equals the last star's delay: 2.4, 1.6 or
	/// 0.8 s, or 0 when no star is earned.
	/// </summary>
	public float showtime;
	
	public AudioSource starSound;
	
	public AudioSource winSound;
	
	public tk2dSprite sprite;
	
	public GameObject loadingPlayerPrefs;
	
	void OnEnable(){
		
		chooseButton.OnClick+=GameData.LoadChooseLevel;
		
		backButton.OnClick+=GameData.LoadStartSurface;
		
	}
	
	void OnDisable(){
		
		chooseButton.OnClick-=GameData.LoadChooseLevel;
		
		backButton.OnClick-=GameData.LoadStartSurface;
		
	}
	
	
	
	
	private void LoadChooseLevel(){
		
		UnityEngine.Application.LoadLevel("ChooseLevel");
	}
	
	private void LoadStartSuiface(){
		
		UnityEngine.Application.LoadLevel("StartSurface");
	}
	
	/// <summary>
	/// Grades the time with the same thresholds that Start uses; with 20, 10 and 5 and 12.3 s left,
	/// the grade is 2. The grade is stored only when it beats the saved one. A missing key reads as
	/// -1, so even a grade of 0 is stored the first time. Debug builds keep their grades under
	/// separate keys.
	/// </summary>
	private void SaveGrade(){
		
		int grade = 0;
		
		if(GameData.gameTime >= GameData.winGold){
			
			grade = 3;
			
			} else if(GameData.gameTime >= GameData.winGilver){
			
			grade = 2;
			
			} else if(GameData.gameTime >= GameData.winCopper){
			
			grade = 1;
			
			} else {
			
			grade = 0;
		}
		if(GameData.isDebugVersioin){
			
			if(grade > PlayerPrefs.GetInt("DebugLevel"+GameData.currentLevel,-1)){
				
				PlayerPrefs.SetInt("DebugLevel"+GameData.currentLevel,grade);
			}
			
			} else {
			
			if(grade > PlayerPrefs.GetInt("Level"+GameData.currentLevel,-1)){
				
				PlayerPrefs.SetInt("Level"+GameData.currentLevel,grade);
			}
		}
		
	}
	// Use this for initialization
	void Start ()
	{
		
		Instantiate(Resources.Load("housead"));
		
		// Detaches this object to the scene root.
		this.gameObject.transform.parent = null;
		
		resetButton.OnClick+=OnReset;
		
		nextButton.OnClick+=OnNextLevel;
		
		// The stars and buttons start at zero scale so that the tweens can grow them to full size.
		s1.transform.localScale = new Vector3(0,0,1);
		
		s2.transform.localScale = new Vector3(0,0,1);
		
		s3.transform.localScale = new Vector3(0,0,1);
		
		nextButton.transform.localScale = new Vector3(0,0,1);
		
		backButton.transform.localScale = new Vector3(0,0,1);
		
		resetButton.transform.localScale = new Vector3(0,0,1);
		
		chooseButton.transform.localScale = new Vector3(0,0,1);
		
		// Each earned star starts growing 0.8 s after the one before and takes 0.2 s to reach full
		// size.
		if(GameData.gameTime >= GameData.winGold){
			
			showtime = 2.4f;
			
			iTween.ScaleTo(s1,iTween.Hash("delay",0.8,"time",0.2,"x",1, "y",1,"EaseType","easeOutBack"));
			
			iTween.ScaleTo(s2,iTween.Hash("delay",1.6,"time",0.2,"x",1,"y",1,"EaseType","easeOutBack"));
			
			iTween.ScaleTo(s3,iTween.Hash("delay",2.4,"time",0.2,"x",1, "y",1,"EaseType","easeOutBack"));
			
			
			
			// Zero-length MoveTo calls act as timers; each one fires its Play method as its star
			// appears, at pitch 1, 1.2 and 1.6 in turn.
			iTween.MoveTo(this.gameObject,iTween.Hash("delay",0.8,"time",0,"oncomplete","Play1"));
			
			iTween.MoveTo(this.gameObject,iTween.Hash("delay",1.6,"time",0,"oncomplete","Play2"));
			
			iTween.MoveTo(this.gameObject,iTween.Hash("delay",2.4,"time",0,"oncomplete","Play3"));
			
			} else if(GameData.gameTime >= GameData.winGilver){
			
			showtime = 1.6f;
			
			iTween.ScaleTo(s1,iTween.Hash("delay",0.8,"time",0.2,"x",1, "y",1,"EaseType","easeOutBack"));
			
			iTween.ScaleTo(s2,iTween.Hash("delay",1.6,"time",0.2,"x",1, "y",1,"EaseType","easeOutBack"));
			
			
			iTween.MoveTo(this.gameObject,iTween.Hash("delay",0.8,"time",0,"oncomplete","Play1"));
			
			iTween.MoveTo(this.gameObject,iTween.Hash("delay",1.6,"time",0,"oncomplete","Play2"));
			
			} else if(GameData.gameTime >= GameData.winCopper){
			
			showtime = 0.8f;
			
			iTween.ScaleTo(s1,iTween.Hash("delay",0.8,"time",0.2,"x",1,  "y",1,"EaseType","easeOutBack"));
			
			
			iTween.MoveTo(this.gameObject,iTween.Hash("delay",0.8,"time",0,"oncomplete","Play1"));
			
			} else {
			
			showtime = 0f;
		}
		
		// This ScaleTo gives only a delay, so it serves as a timer that calls ShowButton after
		// showtime.
		iTween.ScaleTo(this.gameObject,iTween.Hash("delay",showtime,"oncomplete","ShowButton"));
		
		SaveGrade();
		
	}
	
	public void ShowButton(){
		
		iTween.ScaleTo(nextButton.gameObject,iTween.Hash("time",0.2,"x",1, "y",1,"EaseType","easeOutBack"));
		
		iTween.ScaleTo(resetButton.gameObject,iTween.Hash( "time",0.2,"x",1, "y",1,"EaseType","easeOutBack"));
		
		iTween.ScaleTo(backButton.gameObject,iTween.Hash( "time",0.2,"x",1, "y",1,"EaseType","easeOutBack"));
		
		iTween.ScaleTo(chooseButton.gameObject,iTween.Hash( "time",0.2,"x",1, "y",1,"EaseType","easeOutBack"));
		
		if(GameData.isOnBgm){
			
			winSound.volume = GameData.bgmValue;
			
			winSound.Play();
		}
	}
	
	public void OnNextLevel(){
		
		// The level is incremented before the bound check. Finishing level 20 of 20 sets it to 21
		// and opens level selection, and currentLevel stays at 21.
		GameData.currentLevel ++;
		
		// Past the last level only the choose-level scene is loaded.
		if(GameData.currentLevel > GameData.totalLevel){
			
			GameData.LoadChooseLevel();
			
			return;
		}
		
		GameData.InstantiateLoading();
		
		StartCoroutine(GameData.WaitAndLoadLevel(3f));
	}
	
	public void Play1(){
		
		if(GameData.isOnSound){
			
			starSound.pitch = 1;
			
			starSound.volume = GameData.soundValue;
			
			// Stopping first restarts the clip if the previous chime is still sounding.
			starSound.Stop();
			
			starSound.Play();
		}
	}
	
	public void Play2(){
		
		if(GameData.isOnSound){
			
			starSound.pitch = 1.2f;
			
			starSound.volume = GameData.soundValue;
			
			starSound.Stop();
			
			starSound.Play();
			
		}
		
	}
	
	public void Play3(){
		
		if(GameData.isOnSound){
			starSound.pitch = 1.6f;
			
			starSound.volume = GameData.soundValue;
			
			starSound.Stop();
			
			starSound.Play();
		}
	}
	
	/// <summary>
	/// Reloads the current scene by name after clearing the round flags; GameMain.Start then sets a
	/// fresh time limit.
	/// </summary>
	private void OnReset(){
		
		GameData.Reset();
		
		UnityEngine.Application.LoadLevel(UnityEngine.Application.loadedLevelName);
	}
	
	
	// Update is called once per frame
	void Update ()
	{
		// Spins the sprite one degree about z per frame.
		sprite.gameObject.transform.Rotate(0,0,1);
	}
}

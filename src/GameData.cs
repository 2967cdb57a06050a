/*
 * Holds game-wide settings and round state in static fields that persist across scene loads, plus
 * static helpers that load scenes. GameMain copies its star thresholds and loading prefab in here
 * at level start, the menus and obstacles set and read the round flags, and the menus call the
 * scene helpers.
 */
using UnityEngine;
using System.Collections;

public class GameData : MonoBehaviour {
	
	/// <summary>
	/// 游戏中的静态变量.
	/// </summary>
	public static bool isOnSound = true;
	
	public static bool isOnBgm = true;
	
	public static float soundValue = 1;
	
	public static float bgmValue = 1;
	
	public static bool isStop = false;
	
	public static bool isGameOver = false;
	
	public static bool isWin = false;
	
	public static bool isPC = true;
	
	public static float gameTime = 30;
	
	public static int winGold = 20;
	
	public static int winGilver = 10;
	
	public static int winCopper = 5;
	
	/// <summary>
	/// WaitAndLoadLevel builds the scene name from this, so 7 loads "Level7".
	/// </summary>
	public static int currentLevel = 7;
	
	public static int totalLevel = 20;
	
	public static bool isDebugVersioin = false;
	
	public static bool isEnglisgVersion = true;
	
	
	/// <summary>
	/// Must be assigned before InstantiateLoading is called; GameMain.Start sets it from its own
	/// inspector field.
	/// </summary>
	public static GameObject loadingPlayerPrefs;
	
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	/// <summary>
	/// 所有模式下都要做的到的Reset.
	/// </summary>
	public static void Reset() {
		
		// Clears only the three round flags; gameTime and currentLevel keep their values, and
		// GameMain.Start sets a fresh gameTime.
		isGameOver = false;
		
		isStop = false;
		
		isWin = false;
		
	}
	
	public static void SetSound(bool isOn) {
		
		isOnSound = isOn;
		
	}
	
	
	
	
	
		/// <summary>
		/// 等待一段事件，然后退出当前关卡
		/// </summary>
		/// <returns></returns>
		public static IEnumerator WaitAndLoadLevel(float waitTime){
			
			// Being static, this coroutine has no object of its own, so a MonoBehaviour must run
			// it with StartCoroutine; after the wait it starts an asynchronous load and ends
			// without waiting for it.
			yield return new WaitForSeconds(waitTime);
		
			UnityEngine.Application.LoadLevelAsync("Level"+currentLevel.ToString());
			
		}
		
		
		public static IEnumerator Wait(float waitTime){
			
			yield return new WaitForSeconds(waitTime);
			
		}
	
		public static void InstantiateLoading() {
			
			Instantiate(loadingPlayerPrefs);
			
		} 
	
	public static void MoreGames() {
		
		Debug.Log("MoreGame");
		
	}
	
	public static void Rate() {
		
		Debug.Log("Rate");
		
	}
	
	public static void LoadChooseLevel() {
		
		UnityEngine.Application.LoadLevel("ChooseLevel");
		
	}
	
	public static void LoadStartSurface() {
		
		UnityEngine.Application.LoadLevel("StartSurface");
		
	}
}

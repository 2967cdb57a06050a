/*
 * Each test drives the game with the text commands that Program.Run takes (load a scene, wait some
 * seconds, click, press, release, drag, scroll, axis, key, move, turn, hit, enter, send), then
 * checks components found by name, the GameData statics, PlayerPrefs and the console text captured
 * in output. The GameTest constructor runs before every test, so each one starts with GameData
 * restored, empty settings, the Linux platform and no quit request. Tests run one at a time
 * because they share that static state.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>One short test for each thing the game does, through the example's scenes and commands.</summary>
public class GameplayTests : GameTest
{
	[Fact]
	public void StartScreenReadsSettingsPulsesAndOpensEachScreen()
	{
		// Zero for both saved values turns sound and music off; they are set before the load so
		// the start screen can read them when it starts.
		PlayerPrefs.SetFloat("SoundValue", 0);
		PlayerPrefs.SetFloat("BgmValue", 0);
		Run("load StartSurface", "wait 0.5");
		Assert.False(GameData.isOnSound);
		Assert.True(Camera.main.audio.mute);
		// After half a second the play sprite's pulsing alpha is expected to lie between 0.8 and
		// 0.9.
		Assert.InRange(Get<tk2dSprite>("playSprite").color.a, 0.8f, 0.9f);
		Run("click b_MoreGame");
		// The more-games button is checked only through what it prints to the captured console.
		Assert.Contains("MoreGame", output.ToString());
		foreach (var (button, scene) in new[] { ("b_StartGame", "ChooseLevel"), ("b_Setting", "Setting"), ("b_Help", "Help") }) {
			// Reloading StartSurface before each click starts every button from the start screen,
			// and the short wait lets the scene change finish before its name is read.
			Run("load StartSurface", "click " + button, "wait 0.034");
			Assert.Equal(scene, Application.loadedLevelName);
		}
		// Escape on the start screen sets Engine.quitting, which every test starts with false.
		Run("load StartSurface", "key Escape");
		Assert.True(Engine.quitting);
	}

	[Fact]
	public void SettingsToggleSoundAndMusicAndSaveThem()
	{
		// One click each turns sound and music off from their default on; the GetFloat defaults
		// are the opposite of the expected values, so a key that was never saved fails the check.
		Run("load Setting", "wait 0.034", "click sound", "click Bgm");
		Assert.False(Get<tk2dSprite>("soundOn").renderer.enabled);
		Assert.Equal(0, PlayerPrefs.GetFloat("SoundValue", 1));
		Assert.Equal(0, PlayerPrefs.GetFloat("BgmValue", 1));
		Assert.True(Camera.main.audio.mute);
		Run("click sound");
		Assert.True(Get<tk2dSprite>("soundOn").renderer.enabled);
		Assert.Equal(1, PlayerPrefs.GetFloat("SoundValue", 0));
		Run("click b_Goback");
		Assert.Equal("StartSurface", Application.loadedLevelName);
		// Escape on the settings screen returns to the start screen, like b_Goback.
		Run("load Setting", "key Escape");
		Assert.Equal("StartSurface", Application.loadedLevelName);
	}

	[Fact]
	public void HelpPagesByButtonAndSwipeWithDotsAndArrows()
	{
		// GameObject.Find returns null here, so the previous-page button is absent or inactive on
		// the first page.
		Run("load Help", "wait 0.034");
		Assert.Null(GameObject.Find("b_prePage"));
		Run("click b_nextPage", "wait 1.3");
		// Pages sit 3.5 units apart, so page two puts pagesParent at x -3.5 and page three at -7;
		// the 1.3 s wait covers the slide. Sprite id 6 marks the current page's dot and 8 the
		// others.
		Assert.Equal(-3.5f, GameObject.Find("pagesParent").transform.position.x, 2);
		Assert.Equal(new[] { 8, 6, 8 }, new[] { "dot1", "dot2", "dot3" }.Select(d => Get<tk2dSprite>(d).spriteId));
		// Dragging from x 500 to x 300 in 0.2 s moves one page forward, like the next button; on
		// the last page the next button is gone.
		Run("drag 500 240 300 240 0.2", "wait 1.3");
		Assert.Equal(-7f, GameObject.Find("pagesParent").transform.position.x, 2);
		Assert.Null(GameObject.Find("b_nextPage"));
		Assert.Equal(6, Get<tk2dSprite>("dot3").spriteId);
		Run("click b_prePage", "wait 1.3");
		Assert.Equal(-3.5f, GameObject.Find("pagesParent").transform.position.x, 2);
		Run("click b_Goback");
		Assert.Equal("StartSurface", Application.loadedLevelName);
	}

	[Fact]
	public void ChooseLevelShowsLocksStarsAndClampAndPlays()
	{
		PlayerPrefs.SetInt("Level1", 3);
		PlayerPrefs.SetInt("Level2", 1);
		Run("load ChooseLevel", "wait 0.034");
		// Sprite id 10 is a lit star and 9 an unlit one: Level1 graded 3 lights all three, Level2
		// graded 1 lights one.
		Assert.Equal(new[] { 10, 10, 10 }, new[] { "star1", "star2", "star3" }.Select(s => Get<tk2dSprite>("Button_1/" + s).spriteId));
		Assert.Equal(new[] { 10, 9, 9 }, new[] { "star1", "star2", "star3" }.Select(s => Get<tk2dSprite>("Button_2/" + s).spriteId));
		Assert.True(Get<tk2dUIItem>("Button_3").enabled);
		// Button_3 opens because Level2 has a grade; Button_4 stays disabled because Level3 has
		// none.
		Assert.False(Get<tk2dUIItem>("Button_4").enabled);
		Assert.True(Get<tk2dSprite>("Button_1/clamp").renderer.enabled);
		Run("click Button_3");
		Assert.Equal(3, GameData.currentLevel);
		Assert.True(Get<tk2dSprite>("Button_3/clamp").renderer.enabled);
		Assert.False(Get<tk2dSprite>("Button_1/clamp").renderer.enabled);
		// A disabled tk2dUIItem fires no click, so currentLevel stays 3.
		Run("click Button_4");
		Assert.Equal(3, GameData.currentLevel);
		Run("click b_nextPage", "wait 1.3");
		Assert.Equal(-3.5f, GameObject.Find("pagesParent").transform.position.x, 2);
		Assert.Equal(6, Get<tk2dSprite>("dot2").spriteId);
		// b_play goes to the Loading scene, not straight to the level.
		Run("click b_play", "wait 0.034");
		Assert.Equal("Loading", Application.loadedLevelName);
	}

	[Fact]
	public void LoadingMovesItsBarRequestsAnAdAndLoadsTheLevel()
	{
		// The count is read first because AdmobAd.Instance() keeps it from test to test; the
		// Loading scene must add exactly one request.
		int requests = AdmobAd.Instance().interstitialRequests;
		GameData.currentLevel = 4;
		Run("load Loading", "wait 0.5");
		LoadingWidgetControl widget = Get<LoadingWidgetControl>("LoadingWidget");
		Assert.Equal(104, Get<tk2dTiledSprite>("loading").dimensions.x);
		Assert.Equal(requests + 1, AdmobAd.Instance().interstitialRequests);
		// At 2.9 s the scene is still Loading; by 3.1 s it has loaded Level4, the currentLevel set
		// above. The widget was fetched before the change so its operation can still be checked.
		Run("wait 2.4");
		Assert.Equal("Loading", Application.loadedLevelName);
		Run("wait 0.2");
		Assert.Equal("Level4", Application.loadedLevelName);
		Assert.True(widget.loadingProcess.isDone);
	}

	[Fact]
	public void DrivingSetsTorqueBrakesSteersLampsSoundAndCountdown()
	{
		Play(2);
		Car car = Car.GetInstance();
		// With the gas held, the front left wheel gets motor torque 10 and the rear no brake, and
		// the engine sound plays at a pitch near 0.85.
		Run("wait 1", "press gasButton", "wait 0.5");
		Assert.Equal(10, car.wfl.motorTorque);
		Assert.Equal(0, car.wbl.brakeTorque);
		Assert.True(car.motoSound.isPlaying);
		Assert.Equal(0.85f, car.motoSound.pitch, 2);
		// After a TierodButton click the same gas press drives backwards with torque -10.
		Run("release gasButton", "click TierodButton", "press gasButton");
		Assert.Equal(-10, car.wfr.motorTorque);
		Run("release gasButton", "press breakeButton");
		Assert.Equal(100, car.wbr.brakeTorque);
		Assert.True(car.leftLight.enabled && car.rightLight.enabled);
		// An axis of 0.5 turns the front wheels to -15 degrees; with the brake button released,
		// brake torque goes back to car.carBreakToque and the lamps go out.
		Run("release breakeButton", "axis Horizontal 0.5");
		Assert.Equal(-15, car.wfl.steerAngle);
		Assert.Equal(car.carBreakToque, car.wbr.brakeTorque);
		Assert.False(car.leftLight.enabled);
		Assert.Equal("Time:158s", Get<tk2dTextMesh>("Timetext").shownText);
		// Sound switched off in Setting carries into the next level, so the engine stays silent.
		Run("load Setting", "wait 0.034", "click sound");
		Play(2);
		Run("press gasButton", "wait 0.5");
		Assert.False(Car.GetInstance().motoSound.isPlaying);
	}

	[Fact]
	public void ForkFollowsTheSliderWhileHeldAndSnapsItOnRelease()
	{
		Play(2);
		Car car = Car.GetInstance();
		// Scrolling without holding forkScrollItem leaves the fork at its bottom, y 0.2, and the
		// knob unturned.
		Run("scroll forkScrollbar 0.5", "wait 1");
		Assert.Equal(0.2f, car.forkGameObject.transform.localPosition.y, 3);
		Assert.Equal(0, GameObject.Find("forkControlCenter").transform.localRotation.eulerAngles.z, 1);
		// Holding the item moves the fork toward the slider's value: with travel from 0.2 to about
		// 1.7, a value of 0.5 gives 0.2 + 0.5 × 1.5 = 0.95. The lift sound plays while it moves
		// and stops once it gets there.
		Run("press forkScrollItem", "wait 0.5");
		Assert.True(car.liftSound.isPlaying);
		Run("wait 1");
		Assert.Equal(0.95f, car.forkGameObject.transform.localPosition.y, 1);
		Assert.False(car.liftSound.isPlaying);
		Run("scroll forkScrollbar 1", "wait 0.5");
		// At slider value 1 the knob is turned to 330 degrees.
		Assert.Equal(330, GameObject.Find("forkControlCenter").transform.localRotation.eulerAngles.z, 1);
		Run("release forkScrollItem");
		// On release the slider jumps to the fork's real position, between 0.6 and 0.8 since it
		// had only half a second to climb from the middle.
		Assert.Equal(car.currentForkPositionPercent, Get<tk2dUIScrollbar>("forkScrollbar").Value);
		Assert.InRange(car.currentForkPositionPercent, 0.6f, 0.8f);
	}

	[Fact]
	public void ViewsCycleAndTheOverheadCameraFollowsInFrontOfObstacles()
	{
		Play(2);
		Car car = Car.GetInstance();
		// The view button cycles first-person camera, fork camera, then back to the overhead
		// godCamera, which is absent while the first-person view is on.
		Run("click changeViewButton");
		Assert.True(car.fistCamera.enabled);
		Assert.Null(GameObject.Find("godCamera"));
		Run("click changeViewButton");
		Assert.True(car.forkCamera.enabled);
		Assert.False(car.fistCamera.enabled);
		Run("click changeViewButton");
		Assert.False(car.forkCamera.enabled);
		Transform god = GameObject.Find("godCamera").transform;
		// With Wall placed here the overhead camera is expected at height 1.5; with Wall moved
		// away and the car at x 20 it sits at x 15, height 5.
		Run("move Wall 0 2.5 -2.5");
		Assert.Equal(1.5f, god.position.y, 2);
		Run("move Wall -6 1 4", "move Car 20 0 0");
		Assert.Equal(15, god.position.x, 2);
		Assert.Equal(5, god.position.y, 2);
	}

	[Fact]
	public void DeliveredCargoWinsGradesAndGoesToTheNextLevel()
	{
		Play(2);
		// 150 s left is above the 20 s three-star line, so Level2 is saved as 3.
		Deliver(150);
		Assert.True(GameData.isWin);
		Assert.Equal(3, PlayerPrefs.GetInt("Level2", -1));
		Run("wait 4");
		Assert.Equal(1, Scale("WinMenu(Clone)/s3").x, 2);
		Assert.Equal(1, Scale("WinMenu(Clone)/nextButton").x, 2);
		// The next button loads Level3 through the loading step, which takes about 3.1 s.
		Run("click WinMenu(Clone)/nextButton", "wait 3.1");
		Assert.Equal("Level3", Application.loadedLevelName);
		foreach (var (button, scene) in new[] { ("resetButton", "Level3"), ("chooseButton", "ChooseLevel"), ("backButton", "StartSurface") }) {
			Play(3);
			Deliver(150);
			Run("wait 4", "click WinMenu(Clone)/" + button, "wait 0.034");
			Assert.Equal(scene, Application.loadedLevelName);
		}
		// Level20 is won by entering both bay triggers; its next button goes to ChooseLevel, and
		// only the text printed after the click is searched, from the length taken before it.
		Play(20);
		Run("enter cube1 CarCollider", "enter cube2 CarCollider", "wait 4.6");
		int printed = output.ToString().Length;
		Run("click WinMenu(Clone)/nextButton");
		Assert.Equal("ChooseLevel", Application.loadedLevelName);
		Assert.DoesNotContain("Update Instantiate", output.ToString().Substring(printed));
	}

	[Fact]
	public void ParkingInTheBayWins()
	{
		Play(5);
		// Entering both bay triggers with CarCollider wins within 0.6 s and shows the win menu.
		Run("enter cube1 CarCollider", "enter cube2 CarCollider", "wait 0.6");
		Assert.True(GameData.isWin);
		Assert.NotNull(GameObject.Find("WinMenu(Clone)"));
	}

	[Fact]
	public void PauseFreezesTimeAndBodiesAndItsButtonsWork()
	{
		Play(2);
		// stopButton pauses: the countdown holds and the car's rigidbody turns kinematic.
		Run("click stopButton");
		float time = GameData.gameTime;
		Run("wait 1");
		Assert.True(GameData.isStop);
		Assert.Equal(time, GameData.gameTime);
		Assert.True(Car.GetInstance().rigidbody.isKinematic);
		// Continue removes StopMenu while the toggle still reads on; within 0.1 s physics and the
		// countdown resume.
		Run("click StopMenu/continueButton");
		Assert.Null(GameObject.Find("StopMenu"));
		Assert.True(Get<tk2dUIToggleButton>("stopButton").IsOn);
		Run("wait 0.1");
		Assert.False(Car.GetInstance().rigidbody.isKinematic);
		Assert.True(GameData.gameTime < time);
		foreach (var (button, scene) in new[] { ("retryButton", "Level2"), ("chooseButton", "ChooseLevel"), ("backButton", "StartSurface") }) {
			Play(2);
			Run("click stopButton", "click StopMenu/" + button, "wait 0.034");
			Assert.Equal(scene, Application.loadedLevelName);
		}
	}

	[Fact]
	public void CrashingIntoTheWallEndsTheGameAndRetryReloadsThroughTheOverlay()
	{
		Play(2);
		// A hit from Wall ends the game; vibration shows only as printed text, the menu scales up
		// to 1 and the game-over sound plays.
		Run("hit Wall Car", "wait 0.6");
		Assert.True(GameData.isGameOver);
		Assert.Contains("Handheld.Vibrate", output.ToString());
		Assert.Equal(1, Scale("GameOverMenu").x, 2);
		Assert.True(Get<AudioSource>("gameOverSound").isPlaying);
		// Retry adds a Loading(Clone) overlay instead of loading the Loading scene; after 3.1 s
		// Level2 is back with isGameOver cleared.
		Run("click GameOverMenu/retryButton");
		Assert.NotNull(GameObject.Find("Loading(Clone)"));
		Run("wait 3.1");
		Assert.Equal("Level2", Application.loadedLevelName);
		Assert.False(GameData.isGameOver);
	}

	[Fact]
	public void HittingTheConeCostsThreeSecondsOnce()
	{
		Play(2);
		float time = GameData.gameTime;
		Run("hit Cone Car");
		// One hit costs the 3 s penalty plus the 1/30 s of countdown that the hit command runs;
		// the second hit costs only another 1/30 s, so the penalty is taken once.
		Assert.Equal(time - 3 - 1f / 30, GameData.gameTime, 3);
		Run("hit Cone Car");
		Assert.Equal(time - 3 - 2f / 30, GameData.gameTime, 3);
	}

	[Fact]
	public void HouseAdShowsTheServedBannerAndOpensItsLink()
	{
		Play(2);
		Deliver(150);
		Run("wait 0.1");
		// The banner is fetched from the AdServer that GameTest sets as the HTTP proxy, so its
		// texture is the one-pixel-wide image that server returns.
		Texture2D banner = (Texture2D)Get<UITexture>("housead/anchor/panel/frame/banner").material.mainTexture;
		Assert.Equal(1, banner.width);
		// Clicking the banner prints the OpenURL call with the served link.
		Run("click banner");
		Assert.Contains("Application.OpenURL http://ads.example/landing?s=YOUR_BANNER_ID", output.ToString());
	}

	[Fact]
	public void SceneryAnimates()
	{
		Play(2);
		// After 0.6 s the arrow texture has scrolled 0.25, the unload light scrolls and is at full
		// height, the barrier turns, the wheel mesh sits at 0.4 and the hint is at 0.8 of its
		// size.
		Run("wait 0.6");
		Assert.Equal(0.25f, GameObject.Find("Arrow").GetComponent<ArrowControl>().arrow.mainTextureOffset.y);
		Assert.NotEqual(0, Get<UnloadCargoAreaControl>("UnloadArea").lightMaterial.mainTextureOffset.x);
		Assert.Equal(1, Scale("UnloadArea/light").y);
		Assert.InRange(GameObject.Find("Barrier").transform.eulerAngles.y, 220, 300);
		Assert.Equal(0.4f, GameObject.Find("wflMesh").transform.position.y, 3);
		Assert.Equal(0.8f, Scale("hint").x, 3);
		Assert.Contains("scale", output.ToString());
		// By 1.1 s the hint reaches full size, and its alpha keeps changing afterwards.
		Run("wait 0.5");
		Assert.Equal(1, Scale("hint").x, 3);
		float alpha = Get<tk2dSprite>("hint").color.a;
		Run("wait 0.17");
		Assert.NotEqual(alpha, Get<tk2dSprite>("hint").color.a);
	}

	[Fact]
	public void TutorialStepsThroughItsWidgetsAndCloses()
	{
		Play(1);
		// Level1 opens with widget2 hidden at scale 0; each click shows the next widget, and the
		// third removes the tutorial.
		Assert.Equal(0, Scale("widget2").x);
		Run("click tutorialButton");
		Assert.Equal(0, Scale("widget1").x);
		Assert.Equal(1, Scale("widget2").x);
		Run("click tutorialButton", "click tutorialButton");
		Assert.Null(GameObject.Find("tutorial"));
	}

	[Fact]
	public void StartScreenBoxOpens()
	{
		Run("load StartSurface", "wait 0.034");
		Assert.Equal(0, Scale("t_Pic").x);
		// OpenBox plays the Open clip; the text appears by 0.6 s and the picture by 1.6 s.
		Run("send box OpenBox");
		Assert.Equal("Open", Get<tk2dSpriteAnimator>("box").playingClip);
		Run("wait 0.6");
		Assert.Equal(1, Scale("t_txt").x);
		Run("wait 1");
		Assert.Equal(1, Scale("t_Pic").x, 2);
	}

	[Fact]
	public void DemoSpinsAndReloads()
	{
		Run("load tk2dDemo", "send spinner SpinLeft", "wait 1");
		// One second of SpinLeft is expected to turn the spinner 31 × 4 / 30, about 4.13 degrees;
		// Reload sets it back to 0.
		Assert.Equal(31 * 4f / 30, GameObject.Find("spinner").transform.eulerAngles.y, 2);
		Run("send spinner Reload");
		Assert.Equal(0, GameObject.Find("spinner").transform.eulerAngles.y);
	}

	[Fact]
	public void ChangeSceneLoadsTheNamedSceneAndShowsProgress()
	{
		// changeSceneName is static, so it is saved and restored before the asserts; a failed
		// assert then leaves it unchanged for later tests.
		string name = changeScene.changeSceneName;
		changeScene.changeSceneName = "Help";
		Run("load Setting");
		GameObject holder = new GameObject("changeScene");
		tk2dTextMesh text = holder.AddComponent<tk2dTextMesh>();
		holder.AddComponent<changeScene>().text = text;
		Run("wait 0.034");
		changeScene.changeSceneName = name;
		Assert.Equal("0", text.shownText);
		Assert.Equal("Help", Application.loadedLevelName);
	}

	[Fact]
	public void CameraConfigSetsTheAspect()
	{
		Run("load Setting", "wait 0.034");
		Assert.Equal(1.6666f, Camera.main.aspect);
	}
}

/*
 * Check the game's thresholds and limits by driving it with the same commands and helpers as the
 * gameplay tests: star grades by time left, level unlocking, the fork's range, when the countdown
 * stops, when the game-over menu appears, and wheel steering on Android.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The rules the game rests on: grades, unlocking, the fork's travel, the countdown, the end of a game, steering.</summary>
public class RuleTests : GameTest
{
	[Fact]
	public void StarsFollowTheTimeLeftAndAGradeIsNeverLowered()
	{
		// Grades: 20 s or more gives 3, from 10 to 19.9 gives 2, from 5 to 9.9 gives 1, under 5
		// gives 0. PlayerPrefs is reopened each round so no earlier grade counts.
		foreach (var (timeLeft, grade) in new[] { (20f, 3), (19.9f, 2), (10f, 2), (9.9f, 1), (5f, 1), (4.9f, 0) }) {
			PlayerPrefs.Open(null);
			Play(2);
			Deliver(timeLeft);
			Assert.Equal(grade, PlayerPrefs.GetInt("Level2", -1));
		}
		// The last round saved 0, so 7 s raises it to 1.
		Play(2);
		Deliver(7);
		Assert.Equal(1, PlayerPrefs.GetInt("Level2", -1));
	}

	[Fact]
	public void OnlyAGradedPreviousLevelUnlocksTheNext()
	{
		// A grade of 0 on Level1 leaves Button_2 locked; a grade of 1 on Level3 opens Button_4.
		PlayerPrefs.SetInt("Level1", 0);
		PlayerPrefs.SetInt("Level3", 1);
		Run("load ChooseLevel", "wait 0.034");
		Assert.True(Get<tk2dUIItem>("Button_1").enabled);
		Assert.False(Get<tk2dUIItem>("Button_2").enabled);
		Assert.True(Get<tk2dSprite>("Button_2/lockLevel").renderer.enabled);
		Assert.True(Get<tk2dUIItem>("Button_3").enabled);
		Assert.True(Get<tk2dUIItem>("Button_4").enabled);
		Assert.False(Get<tk2dSprite>("Button_4/lockLevel").renderer.enabled);
		Assert.False(Get<tk2dUIItem>("Button_5").enabled);
	}

	[Fact]
	public void ForkStaysInsideItsTravelAndOnlyMovesWhileHeld()
	{
		Play(2);
		Transform fork = Car.GetInstance().forkGameObject.transform;
		// Held at full scroll the fork stops near 1.7, and at zero near 0.2; once released,
		// scrolling no longer moves it.
		Run("press forkScrollItem", "scroll forkScrollbar 1", "wait 3");
		Assert.InRange(fork.localPosition.y, 1.68f, 1.7f);
		Run("scroll forkScrollbar 0", "wait 3");
		Assert.InRange(fork.localPosition.y, 0.2f, 0.22f);
		Run("release forkScrollItem", "scroll forkScrollbar 1", "wait 1");
		Assert.InRange(fork.localPosition.y, 0.2f, 0.22f);
	}

	[Fact]
	public void CountdownStopsOnceWonOrOverAndItsTextClampsAtZero()
	{
		// After a win the countdown stays at 150; after a crash it holds; a negative time shows 0
		// s and ends the game.
		Play(2);
		Deliver(150);
		Run("wait 1");
		Assert.Equal(150, GameData.gameTime);
		Play(2);
		Run("hit Wall Car");
		float time = GameData.gameTime;
		Run("wait 1");
		Assert.Equal(time, GameData.gameTime);
		Play(2);
		GameData.gameTime = -2;
		Run("wait 0.034");
		Assert.Equal("Time:0s", Get<tk2dTextMesh>("Timetext").shownText);
		Assert.True(GameData.isGameOver);
	}

	[Fact]
	public void GameOverMenuShowsOnceByCrashTimeOrTippedCargo()
	{
		// A crash then a timeout still brings up just one house ad; a timeout alone or cargo
		// tipped 90 degrees also ends the game.
		Play(2);
		Run("hit Wall Car", "wait 0.1");
		GameData.gameTime = -1;
		Run("wait 0.6");
		Assert.Single(Engine.SceneObjects(), g => g.name == "housead");
		Assert.Equal(1, Scale("GameOverMenu").x, 2);
		Play(2);
		GameData.gameTime = 0.01f;
		Run("wait 0.6");
		Assert.True(GameData.isGameOver);
		Assert.Equal(1, Scale("GameOverMenu").x, 2);
		Play(2);
		Run("turn Cargo1 90 0 0", "wait 0.6");
		Assert.True(GameData.isGameOver);
		Assert.Equal(1, Scale("GameOverMenu").x, 2);
	}

	[Fact]
	public void OnAndroidTheWheelSteersAndTheKeyboardAxisIsIgnored()
	{
		// StartSurface reads the platform, so isPC is false. On the wheel the steer angle is the
		// wheel's angle / 360 × 30, the keyboard axis is ignored, and the wheel returns to about 0
		// after a release or a cancelled touch.
		Application.platform = RuntimePlatform.Android;
		Run("load StartSurface", "wait 0.034");
		Assert.False(GameData.isPC);
		Play(2);
		Run("axis Horizontal 1", "drag 140 90 100 130 0.3");
		float angle = Get<PanCtrl>("pan").angle;
		Assert.InRange(angle, 75, 90);
		Run("wait 0.034");
		Assert.Equal(angle / 360 * 30, Car.GetInstance().wfl.steerAngle, 3);
		Run("wait 3");
		Assert.InRange(Get<PanCtrl>("pan").angle, -2, 2);
		Input.touches = new[] { new Touch { position = new Vector2(140, 90), phase = TouchPhase.Began } };
		Engine.Frame();
		Input.touches = new[] { new Touch { position = new Vector2(100, 130), phase = TouchPhase.Canceled } };
		Engine.Frame();
		Run("wait 3");
		Assert.InRange(Get<PanCtrl>("pan").angle, -2, 2);
	}
}

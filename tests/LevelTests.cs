/*
 * Plays the Tutorial scene that BuildLevel lays out from Map, through the console's typed
 * commands, and checks moves, camera turns, tiles, pickups, scene changes, sounds and UI. Each
 * test first clicks Yes, after which Tutorial is loaded. Every command given to Do ends with a
 * second of frames, and the asserts search the returned status text, printed lines counted by
 * Count, Animator flags through Bool, or statics such as LevelVariables.LevelActual and
 * PlayerPrefs.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class LevelTests : Play
{
	[Fact]
	public void WalkMovesOneCellAsTheCameraFacesAndTurnsThePlayer()
	{
		// With the camera facing South, D is east: the player moves from P at (0, 0) one cell to x
		// 1.05 and turns to face +x, a yaw of 90.
		Assert.Contains("player (1.05, 1.10, 0.00)", Do("click Yes", "d"));
		Assert.Equal(90, Find("Player").transform.rotation.eulerAngles.y, 0.5);
	}

	[Fact]
	public void TapMovesOneCellToItsSide()
	{
		Assert.Contains("player (1.05, 1.10, 0.00)", Do("click Yes", "tap 700 300"));
		Assert.Contains("player (0.00, 1.10, 0.00)", Do("tap 100 200"));
		// From the centre (400, 240), an offset of (-300, -40) is left, back to x 0, and (-20,
		// 230) is up; that step lands on the banana at z 1.05, which slides the player on to 2.10.
		Assert.Contains("player (0.00, 1.10, 2.10)", Do("tap 380 470"));
	}

	[Fact]
	public void HeldFingerGivesOneStepUntilTheDelayPasses()
	{
		Do("click Yes");
		for (int frame = 0; frame < 15; frame++)
		{
			Engine.Touch(new Vector2(700, 240));
			Engine.Step();
		}
		Assert.Contains("player (1.05, 1.10, 0.00)", Do("wait 1"));
	}

	[Fact]
	public void TwistTurnsTheCameraOneQuarterEachWayAndKeysFollow()
	{
		Assert.Contains("camera West", Do("click Yes", "twist right"));
		Assert.Contains("player (1.05, 1.10, 0.00)", Do("w"));
		// From West, two left twists pass South and reach East; the camera's yaw goes +90 and then
		// -90 twice, which ends at 270.
		Assert.Contains("camera East", Do("twist left", "twist left"));
		Assert.Equal(270, Find("Main Camera").transform.rotation.eulerAngles.y, 0.5);
	}

	[Fact]
	public void BananaSlidesOnByTheSameStepAndSquashesWhileStoodOn()
	{
		Assert.Contains("player (0.00, 1.10, 2.10)", Do("click Yes", "w"));
		Assert.Equal(1, Count("Banana: Chof = True"));
		Assert.Equal(1, Count("Banana: Chof = False"));
		Assert.Equal(1, Count("play FXbanana"));
	}

	[Fact]
	public void RiverCarriesStraightOnAndItsCornerTurnsByItsFlow()
	{
		// The second D lands on the river at x 2.1, which carries the player on to 3.15 and then
		// to the corner at 4.2, whose FlowZ moves it north to z 1.05.
		Assert.Contains("player (4.20, 1.10, 1.05)", Do("click Yes", "d", "d"));
		Assert.Equal(3, Count("play FXriver"));
	}

	[Fact]
	public void LiftRidesUpAFloorAndTheNextRideGoesBack()
	{
		// The path runs over the banana to z 2.1, east to x 4.2, then north onto the lift at z
		// 3.15; y 4.10 is 1.1 plus floorheight 3.
		Assert.Contains("player (4.20, 4.10, 3.15)", Do("click Yes", "w", "d", "d", "d", "d", "w"));
		Assert.Equal(1, LevelVariables.LevelActual);
		Do("w", "s");
		Assert.Equal(0, LevelVariables.LevelActual);
		Assert.Equal(1.1, Find("Player").transform.position.y, 0.001);
	}

	[Fact]
	public void PresentIsRemovedAndCounted()
	{
		Assert.Contains("texts: 1/2", Do("click Yes", "w", "w"));
		Assert.Equal(1, Count("play FXpoint"));
		Assert.Single(Engine.Objects, o => o.name == "Present");
		Assert.Single(Engine.Objects, o => o.name == "Bow");
	}

	[Fact]
	public void ExitWithEveryPresentLoadsTheNextLevelAndSavesIt()
	{
		Assert.Contains("Loading...", Do("click Yes", "w", "w", "s", "d", "d", "d", "d", "w", "w", "s", "s", "a", "w", "a", "w"));
		Assert.True(Find("Player").transform.position.y > 3);
		Assert.StartsWith("Level1 ", Do("wait 2"));
		Assert.Equal(3, PlayerPrefs.GetInt("CurrentLevel"));
	}

	[Fact]
	public void ExitWithPresentsMissingDoesNothing()
	{
		// The last D reaches X at (2.1, 4.2) with no present taken, and the timer still reads 60
		// because the mission never started.
		Assert.Contains("player (2.10, 1.10, 4.20) camera South | texts: 0/2, 60 |", Do("click Yes", "w", "d", "w", "w", "d", "wait 3"));
	}

	[Fact]
	public void SkipGoesToTheNextLevel()
	{
		Assert.StartsWith("Level1 ", Do("click Yes", "q", "wait 2"));
		Assert.Equal(3, PlayerPrefs.GetInt("CurrentLevel"));
	}

	[Fact]
	public void SteppingOffFallsAndTheBottomReloads()
	{
		Do("click Yes", "s");
		Assert.Equal(0, Count("play FXfall"));
		Assert.Contains("player (0.00, 1.10, 0.00)", Do("wait 2"));
		Assert.Equal(1, Count("play FXfall"));
		Assert.Equal(2, Count("loaded Tutorial"));
	}

	[Fact]
	public void EnemyKillsAndTheLevelReloadsLater()
	{
		Do("click Yes", "d", "w");
		Assert.True(Bool("Player", "Die"));
		Assert.Equal(1, Count("play FXenemy"));
		Assert.Equal(1, Count("loaded Tutorial"));
		Do("wait 1");
		Assert.Equal(2, Count("loaded Tutorial"));
	}

	[Fact]
	public void PlateClosesTheHoleItNamesAndSoundsOnce()
	{
		// This run ends on the hole at (2.1, 3.15); the next run, from the start again, reaches
		// the plate at (3.15, 3.15).
		Do("click Yes", "w", "d", "w", "d", "wait 1");
		Assert.Equal(1, Count("play FXfall"));
		Do("w", "d", "d", "d", "w");
		Assert.True(Bool("Plate", "Push"));
		Assert.True(Bool("Hole", "Close"));
		Assert.Contains("player (2.10, 1.10, 3.15)", Do("a", "d", "a", "wait 1"));
		Assert.Equal(1, Count("play FXfall"));
		Assert.Equal(1, Count("play FXTrigger"));
		Assert.Equal(2, Count("Plate: Push = True"));
	}

	[Fact]
	public void TurnCellTurnsHalfAboutZAndAgainWhenCalledAgain()
	{
		Do("click Yes", "click TurnCell", "wait 3");
		Transform cell = Engine.Objects.First(o => o.GetComponent<TurnCellScript>()).transform;
		Assert.Equal(180, cell.rotation.eulerAngles.z, 1.0);
		Do("click TurnCell", "wait 3");
		Assert.InRange((cell.rotation.eulerAngles.z + 1) % 360, 0, 2);
	}

	[Fact]
	public void SoundsPlayOnceAtTheCameraAndWaitWhileMuted()
	{
		Do("click Yes");
		PlayerPrefs.SetFloat("Volumen", 0.25f);
		PlayerPrefs.SetInt("Mute", 1);
		Assert.Contains("music 0.25 muted", Do("w"));
		Assert.Equal(0, Count("play FXbanana"));
		PlayerPrefs.SetInt("Mute", 0);
		Do("wait 0");
		Assert.Equal(1, Count("play FXbanana at (2.10, 8.00, -4.00)"));
	}

	[Fact]
	public void TimerCountsDownOnceTheMissionStarts()
	{
		Assert.Contains("texts: 0/2, 60 |", Do("click Yes", "wait 1"));
		// StartMission and then wait 1.5 run 60 + 90 + 60 frames, 3.5 seconds, which takes the
		// timer from 60 to 56.
		Assert.Contains("texts: 0/2, 56, Tutorial", Do("click StartMission", "wait 1.5"));
	}

	[Fact]
	public void LevelMenuRestartsGoesBackAndMovesTheStoryOn()
	{
		Do("click Yes", "click Next");
		Assert.True(Bool("Story", "Next") && Bool("Mission", "Start"));
		Assert.Contains("Tutorial: walk", Do("click StartMission"));
		Assert.False(Bool("Mission", "Start"));
		Do("click Restart");
		Assert.Equal(2, Count("loaded Tutorial"));
		Assert.StartsWith("Menu ", Do("click GobackMenu"));
	}
}

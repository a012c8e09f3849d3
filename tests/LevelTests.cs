using System.Linq;
using UnityEngine;
using Xunit;

public class LevelTests : Play
{
	[Fact]
	public void WalkMovesOneCellAsTheCameraFacesAndTurnsThePlayer()
	{
		Assert.Contains("player (1.05, 1.10, 0.00)", Do("click Yes", "d"));
		Assert.Equal(90, Find("Player").transform.rotation.eulerAngles.y, 0.5);
	}

	[Fact]
	public void TapMovesOneCellToItsSide()
	{
		Assert.Contains("player (1.05, 1.10, 0.00)", Do("click Yes", "tap 700 300"));
		Assert.Contains("player (0.00, 1.10, 0.00)", Do("tap 100 200"));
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
		Assert.Contains("camera East", Do("twist left", "twist left"));
		Assert.Equal(270, Find("Main Camera").transform.rotation.eulerAngles.y, 0.5);
	}
}

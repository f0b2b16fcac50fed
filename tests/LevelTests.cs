// One test a job of ../shared/JOBS.md, then the rules they rest on, run on the example's scene with
// the example's own actions. The tests share the engine's static state, so they stay in this one
// class, which xunit runs in sequence.
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Tests the level scene that Program.BuildScene builds, driving it with Program.Act exactly as the
/// example does and reading gameplan fields, PlayerPrefs, Engine state and the ad counters. Every
/// test first calls Start, which wipes the engine's shared static state, stores the three menu
/// prefs and runs one frame, so the scene's scripts have woken and started before any action. Where
/// an interstitial may show, Engine.random is swapped for Draw to pin Random.Range. Ad counts are
/// compared as differences, because AdsManager.Instance and StartAppWrapper.shown outlive
/// Engine.Reset.
/// </summary>
public class LevelTests
{
	/// <summary>Always draws the same number.</summary>
	class Draw : System.Random
	{
		readonly int value;
		public Draw(int value) { this.value = value; }
		/// <summary>
		/// Ignores min and max, so Random.Range returns value even outside its range.
		/// </summary>
		public override int Next(int min, int max) { return value; }
	}

	static gameplan Start(int bus, int control, int level)
	{
		// Reset clears the prefs, the pending Invokes, timeScale and quit left by an earlier test,
		// so it must come before the prefs are set.
		Engine.Reset();
		PlayerPrefs.SetInt("Bus", bus);
		PlayerPrefs.SetInt("control", control);
		PlayerPrefs.SetInt("level", level);
		Program.BuildScene();
		// This first frame is the one in which the scene's scripts read the prefs just stored.
		Engine.Frame();
		return Program.plan;
	}

	/// <summary>
	/// Control 1 is expected to turn the steering wheel on and hide both arrow images, and control
	/// 2 to leave them shown.
	/// </summary>
	[Theory]
	[InlineData(3, 1, true)]
	[InlineData(2, 2, false)]
	public void CarAndSteeringChoice(int bus, int control, bool wheel)
	{
		gameplan plan = Start(bus, control, 1);
		Transform car = plan.playercam.GetComponent<RCCCarCamera>().playerCar;
		Assert.Equal("Bus" + bus, car.gameObject.name);
		Assert.Equal(wheel, car.gameObject.GetComponent<RCCCarControllerV2>().steeringWheelControl);
		Assert.Equal(!wheel, plan.buttonleft.GetComponent<Image>().enabled);
		Assert.Equal(!wheel, plan.buttonright.GetComponent<Image>().enabled);
	}

	/// <summary>
	/// Each band of ten levels is checked at both ends: 90 seconds for levels 1–10, 80 for 11–20
	/// and 70 for 21–30.
	/// </summary>
	[Theory]
	[InlineData(1, 90)]
	[InlineData(10, 90)]
	[InlineData(11, 80)]
	[InlineData(20, 80)]
	[InlineData(21, 70)]
	[InlineData(30, 70)]
	public void LevelStart(int level, int seconds)
	{
		PlayerPrefs.SetInt("selectionopen", 1);
		gameplan plan = Start(2, 0, level);
		GameObject levelObject = GameObject.Find("level" + level);
		Transform spawn = plan.Positiontransform[level - 1];
		Transform car = GameObject.Find("Bus2").transform;
		Assert.NotNull(levelObject);
		Assert.Equal(spawn.position, car.position);
		Assert.Equal(spawn.rotation, car.rotation);
		Assert.Same(car, plan.playercam.GetComponent<RCCCarCamera>().playerCar);
		Assert.Equal(seconds, plan.starttime);
		Assert.Equal(0, PlayerPrefs.GetInt("selectionopen"));
		// The targets are still unset after the first frame and are found within the first second.
		Assert.Null(plan.Target1);
		// One second is Round(1 / (1/32)) = 32 frames, which takes one second off the countdown.
		Program.Act("wait 1");
		Assert.Equal(seconds - 1, plan.starttime);
		Assert.Same(levelObject.transform, plan.Target1.transform.parent);
		Assert.Same(levelObject.transform, plan.Target5.transform.parent);
	}

	/// <summary>
	/// Level 1 starts at 90. Waiting 70 leaves 20 seconds, shown as "0:20" in red. The colour is
	/// blue from 50 down to 21 seconds and red from 20 down.
	/// </summary>
	[Theory]
	[InlineData(11, "1:19", "start")]
	[InlineData(40, "0:50", "blue")]
	[InlineData(69, "0:21", "blue")]
	[InlineData(70, "0:20", "red")]
	[InlineData(81, "0:09", "red")]
	public void TimerShowsMinutesSecondsAndColour(float wait, string text, string colour)
	{
		gameplan plan = Start(1, 0, 1);
		Color start = plan.timertext.color;
		Program.Act("wait " + wait);
		Assert.Equal(text, plan.timertext.text);
		Assert.Equal(colour == "red" ? Color.red : colour == "blue" ? Color.blue : start, plan.timertext.color);
	}

	[Fact]
	public void TimeOutFailsTheLevel()
	{
		gameplan plan = Start(1, 0, 21);
		// Level 21 starts at 70, so 69.9 seconds is just short of running out.
		Program.Act("wait 69.9");
		Assert.False(plan.lvlfail.activeSelf);
		// The draw is pinned before the countdown runs out, because only a draw of 2 shows the
		// interstitial.
		Engine.random = new Draw(2);
		int before = AdsManager.Instance.shown;
		Program.Act("wait 0.2");
		Assert.True(plan.lvlfail.activeSelf);
		Assert.False(plan.controls.activeSelf);
		Assert.Equal(0, Time.timeScale);
		// Five more seconds leave the clock at zero and count no second ad.
		Program.Act("wait 5");
		Assert.Equal(0, plan.starttime);
		Assert.Equal("0:00", plan.timertext.text);
		Assert.Equal(1, AdsManager.Instance.shown - before);
	}

	[Fact]
	public void FinishZoneCompletesThreeSecondsAfterTheFirstStay()
	{
		gameplan plan = Start(1, 0, 5);
		Program.Act("enter comp");
		Program.Act("stay comp");
		Program.Act("stay comp");
		// The enter and two stays took three frames. Adding 2.8 s (90 frames) gives about 2.9 s,
		// and the next 0.2 s (6 frames) passes 3 s.
		Program.Act("wait 2.8");
		Assert.False(plan.lvlcomp.activeSelf);
		Program.Act("wait 0.2");
		Assert.True(plan.lvlcomp.activeSelf);
		Assert.False(plan.controls.activeSelf);
		Assert.Equal(0, Time.timeScale);
		Assert.Equal(1, PlayerPrefs.GetInt("Level6"));
	}

	[Fact]
	public void EnteringTheFinishZoneAgainClearsAPendingCompletion()
	{
		gameplan plan = Start(1, 0, 5);
		Program.Act("stay comp");
		Program.Act("wait 1");
		Program.Act("enter comp");
		Program.Act("wait 5");
		Assert.False(plan.lvlcomp.activeSelf);
		Assert.Equal(0, PlayerPrefs.GetInt("Level6"));
	}

	/// <summary>
	/// The second's wait gives the targets time to be set, as LevelStart shows.
	/// </summary>
	[Fact]
	public void TouchingATargetDestroysIt()
	{
		Start(1, 0, 7);
		Program.Act("wait 1");
		Program.Act("enter Target3");
		Assert.Null(GameObject.Find("Target3"));
		Assert.NotNull(GameObject.Find("Target2"));
	}

	[Fact]
	public void BrakeZoneHoldsAfterAStayStep()
	{
		Start(1, 0, 3);
		Program.Act("stay BrakeZone");
		// brakezone is static, so it is read on the class and not on the plan.
		Assert.True(gameplan.brakezone);
		Program.Act("enter BrakeZone");
		Assert.False(gameplan.brakezone);
	}

	[Fact]
	public void PauseStopsTheCountdownAndResumeRestartsIt()
	{
		gameplan plan = Start(1, 0, 1);
		Program.Act("wait 5");
		PlayerPrefs.SetInt("selectionopen", 1);
		Program.Act("press Pause");
		Assert.True(plan.PausePanel.activeSelf);
		Assert.False(plan.controls.activeSelf);
		Assert.Equal(0, PlayerPrefs.GetInt("selectionopen"));
		Program.Act("wait 10");
		// Ten paused seconds leave 85, since the countdown runs in scaled time and timeScale is 0.
		Assert.Equal(85, plan.starttime);
		Program.Act("press resume");
		Assert.False(plan.PausePanel.activeSelf);
		Assert.True(plan.controls.activeSelf);
		Program.Act("wait 2");
		Assert.Equal(83, plan.starttime);
	}

	[Fact]
	public void EndPanelButtonsLoadTheirScenes()
	{
		gameplan plan = Start(1, 0, 1);
		// "MainMenu" is asked for by name, which Act does not build. Restart asks for an index, so
		// Act builds the scene again.
		Assert.EndsWith("scene MainMenu asked for (no part of this code; the run ends)", Program.Act("press next"));
		Assert.Equal(1, PlayerPrefs.GetInt("selectionopen"));
		Assert.EndsWith("scene MainMenu asked for (no part of this code; the run ends)", Program.Act("press mainmenu"));
		Program.Act("press Pause");
		Assert.EndsWith("scene loaded again", Program.Act("press restart"));
		Assert.NotSame(plan, Program.plan);
		Program.Act("wait 1");
		Assert.Equal(89, Program.plan.starttime);
	}

	[Theory]
	[InlineData(0, 0)]
	[InlineData(1, 0)]
	[InlineData(2, 1)]
	public void InterstitialShowsOnlyOnADrawOfTwo(int draw, int shown)
	{
		Start(1, 0, 1);
		Engine.random = new Draw(draw);
		int before = AdsManager.Instance.shown;
		Program.Act("press Pause");
		Assert.Equal(shown, AdsManager.Instance.shown - before);
	}

	[Theory]
	[InlineData(tyre.directions.right, 1, 0)]
	[InlineData(tyre.directions.left, -1, 0)]
	[InlineData(tyre.directions.up, 0, 1)]
	[InlineData(tyre.directions.down, 0, -1)]
	public void WheelsSpinAboutTheirAxis(tyre.directions direction, int x, int y)
	{
		Start(1, 0, 1);
		tyre decoration = GameObject.Find("decoration").GetComponent<tyre>();
		decoration.direction = direction;
		decoration.wheelRotationSpeed = 90;
		// Each wheel is set back to identity, so only the coming second's turn is measured: 32
		// frames × 90 × 1/32 = 90 degrees.
		foreach (GameObject wheel in decoration.wheelTransform)
			wheel.transform.rotation = Quaternion.identity;
		Program.Act("wait 1");
		// A quarter turn about an axis is that axis times sin 45°, with cos 45° left in w.
		foreach (GameObject wheel in decoration.wheelTransform)
		{
			Assert.Equal(x * 0.7071, wheel.transform.rotation.x, 3);
			Assert.Equal(y * 0.7071, wheel.transform.rotation.y, 3);
			Assert.Equal(0.7071, wheel.transform.rotation.w, 3);
		}
	}

	[Fact]
	public void BackKeyShowsTheAdFirstThenQuits()
	{
		Start(1, 0, 1);
		// The first Escape is expected to use up the loaded back-key ad. The second finds none
		// loaded and quits.
		Program.Act("key Escape");
		Assert.False(Engine.quit);
		Program.Act("key Escape");
		Assert.True(Engine.quit);
	}
}

// The Mars scene: the dust storm and the rover's jewel hunt.
using System.Globalization;
using UnityEngine;
using Xunit;

public class HuoXingTests
{
	/// <summary>
	/// Each Player line starts with '[' and the game time in a six-wide field, so '[ 12.35] sound
	/// X' gives 12.35. The leading spaces parse under the invariant culture.
	/// </summary>
	static float When(string text)
	{
		string[] lines = Run.Lines(text);
		Assert.NotEmpty(lines);
		return float.Parse(lines[0].Substring(1, 6), CultureInfo.InvariantCulture);
	}

	static void Until(System.Func<bool> done, float seconds)
	{
		// A frame is 1/60 s, so this runs at most seconds × 60 single frames, stopping once done
		// holds, then fails if it still doesn't.
		for (int i = 0; i < seconds * 60 && !done(); i++) Player.Frame();
		Assert.True(done());
	}

	static Vector3 Flat(Vector3 v) { return new Vector3(v.x, 0, v.z); }

	[Fact]
	public void StormGrowsInHalfSecondStepsFollowsHeldTouchesAndClearsAfter25Seconds()
	{
		Run.Scene("HuoXing");
		Game.Wait(16.5f);
		Assert.True(Run.Said("sound Mars: HuoXing/Sneeze"));
		Game.Tap("Mars");
		LongJuanFengControl ljf = LongJuanFengControl.instance;
		Vector3 origin = ljf.transform.position;
		float[] at = new float[6];
		// at[m] keeps the game time of the first frame in which the tornado's mode is m. The loop
		// stops on mode 5 or after 600 frames (10 s).
		for (int i = 0; i < 600 && ljf.mode != 5; i++)
		{
			Player.Frame();
			if (at[ljf.mode] == 0) at[ljf.mode] = Time.time;
		}
		// Each step from mode 1 up to 5 must come 0.45 to 0.55 s after the last, about 27 to 33
		// frames.
		for (int m = 2; m <= 5; m++) Assert.InRange(at[m] - at[m - 1], 0.45f, 0.55f);
		foreach (string said in new[] { "Dianji1", "Dianji2", "Dianji3", "Magic", "Tornado" }) Assert.True(Run.Said("sound " + said));
		// Mode 1 must begin within 0.02 s of the storm event, that is, in the same frame or the
		// next (a frame is about 0.0167 s).
		Assert.InRange(at[1] - When("event 拟人火星-火星沙尘暴"), 0, 0.02f);
		Assert.NotNull(GameObject.Find("BianShenFx"));
		Assert.NotNull(GameObject.Find("Stone(Clone)"));
		Assert.NotNull(GameObject.Find("EndButton"));
		Assert.Null(GameObject.Find("Body"));

		// Held touches pull the tornado over LJFengArea: towards QiQi it stops at the left wall (x = -4).
		Game.Hold("QiQi", 4);
		Assert.InRange(ljf.transform.position.x, -3.9f, -3.6f);
		Transform dust = GameObject.Find("Dust1").transform;
		Vector3 before = dust.position;
		Game.Hold("Dust1", 3);
		Assert.True(dust.position.y > before.y + 0.5f);
		Assert.True(Vector3.Distance(Flat(dust.position), Flat(before)) > 0.1f);

		float dirty = at[5];
		// The Happy sounds are timed from the frame mode 5 began: 5, 14 and 20 s, each within 0.1
		// s.
		Assert.InRange(When("sound Happy1") - dirty, 5, 5.1f);
		// Waits until 25.2 s after full storm, when the scene must be back to calm.
		Game.Wait(dirty + 25.2f - Time.time);
		Assert.InRange(When("sound Happy2") - dirty, 14, 14.1f);
		Assert.InRange(When("sound Happy3") - dirty, 20, 20.1f);
		Assert.Equal(0, ljf.mode);
		Assert.True(origin == ljf.transform.position);
		Assert.Equal(MARS_STATE.DAIJI, MarsControl.instance.mode);
		Assert.NotNull(GameObject.Find("Body"));
		Assert.Null(GameObject.Find("XuanFeng"));
		Assert.Null(GameObject.Find("EndButton"));
		Assert.Null(GameObject.Find("Stone(Clone)"));
		Assert.DoesNotContain(Player.Lines, l => l.Contains("exception"));
	}

	[Fact]
	public void RoverDrivesToTheWantedJewelDigsItAndWins()
	{
		Run.Scene("HuoXing");
		// Idle from 5.4 s; one camera move to camerapoint02 takes it past 6.2 s.
		Game.Wait(6.2f);
		// This first tap must not start the rover.
		Game.Tap("MarsCar");
		Assert.False(Run.Said("event 拟人火星-探测器"));
		Game.Wait(2);
		Game.Tap("MarsCar");
		Game.Wait(0.1f);
		Assert.True(Run.Said("event 拟人火星-探测器"));
		Assert.True(Run.Said("sound Mars: HuoXing/CarBegin"));
		MarsCarCrol car = MarsCarCrol.instance;
		Vector3 area = GameObject.Find("CarArea").transform.position;
		foreach (Transform j in car.Jewel)
			Assert.True(j.gameObject.activeSelf && Vector3.Distance(Flat(j.position), Flat(area)) < 3.1f);
		UISprite face = GameObject.Find("MarsFace").GetComponent<UISprite>();
		Assert.Equal("Jewel" + car.t, face.spriteName);

		Vector3 gold = car.GoldJewel.position;
		Transform wheel = car.mCar.Find("Wheel1");
		Quaternion spin = wheel.localRotation;
		Game.Wait(2);
		Game.TapAt(gold);
		Game.Wait(0.5f);
		// The changed wheel spin shows the rover driving toward the tapped gold jewel.
		Assert.NotEqual(spin.eulerAngles, wheel.localRotation.eulerAngles);
		Assert.True(Run.Said("sound CarMove"));
		Until(() => Run.Said("event 拟人火星-收集矿石"), 10);
		Game.Wait(0.1f);
		Assert.True(Run.Said("sound Find: Find"));
		Assert.True(Vector3.Distance(car.mCar.position, car.LookAtPos.position) < 0.5f);

		// A second tap on the gold jewel, with the rover beside it, collects it and fills the
		// slider to 1.
		Game.TapAt(gold);
		Assert.Equal(1f, GameObject.Find("MarsSlider").GetComponent<MarsJewelSlider>().GetValue());
		Assert.True(Run.Said("event 拟人火星-收集正确"));
		Until(() => face.spriteName == "happy", 6);
		Assert.True(Vector3.Distance(car.GoldJewel.position, car.mHead.position) < 0.2f);
		Assert.True(Run.Said("sound FindTrue"));
		Assert.True(GameObject.Find("yanhua").activeSelf);
		Game.Wait(5.1f);
		// The rover compares equal to null after being destroyed, 5.1 s after the win.
		Assert.True(car == null);
		Assert.NotNull(MarsCarCrol.instance);
		Assert.Equal(MARS_STATE.DAIJI, MarsControl.instance.mode);
		Assert.DoesNotContain(Player.Lines, l => l.Contains("exception"));
	}

	[Fact]
	public void AnotherJewelIsJudgedWrongDroppedAndTheWantedOneShownAgain()
	{
		Run.Scene("HuoXing");
		Game.Wait(8);
		Game.Tap("MarsCar");
		MarsCarCrol car = MarsCarCrol.instance;
		// The last jewel that isn't the wanted one.
		Transform wrong = System.Array.FindLast(car.Jewel, j => j != car.GoldJewel);
		Game.Wait(2);
		Game.TapAt(wrong.position);
		Until(() => car.mode == 1, 10);
		Game.TapAt(wrong.position);
		Assert.True(Run.Said("event 拟人火星-收集错误"));
		Assert.False(Run.Said("event 拟人火星-收集正确"));
		UISprite face = GameObject.Find("MarsFace").GetComponent<UISprite>();
		Until(() => face.spriteName == "nohappy", 6);
		Assert.True(Run.Said("sound FindFalse"));
		Game.Wait(0.1f);
		Assert.True(wrong == null);
		Assert.Equal(0, car.mode);
		// The sad face holds about 3 s: still nohappy after a further 2.8 s and back to the wanted
		// jewel 0.2 s after that.
		Game.Wait(2.8f);
		Assert.Equal("nohappy", face.spriteName);
		Game.Wait(0.2f);
		Assert.Equal("Jewel" + car.t, face.spriteName);
	}

	// The end button at full storm, a second full storm, then the rover after the first one's end.
	[Fact]
	public void ASecondStormAndASecondRoverGoAsTheFirst()
	{
		Run.Scene("HuoXing");
		Game.Wait(6);
		LongJuanFengControl ljf = LongJuanFengControl.instance;
		Transform dust = GameObject.Find("Dust3").transform;
		float ground = dust.position.y;
		Game.Tap("Mars");
		Until(() => ljf.mode == 5, 10);
		Game.Hold("Dust3", 3);
		Assert.True(dust.position.y > ground + 0.5f);
		Game.Wait(3);
		Assert.True(Run.Said("sound Happy1"));
		int n = Player.Lines.Count;
		Game.Tap("EndButton");
		// The end button cancels the storm: no Happy sound from then on and the dust back within
		// 0.01 of the ground.
		Game.Wait(6);
		Assert.False(Run.Said("sound Happy", n));
		Assert.InRange(dust.position.y, ground - 0.01f, ground + 0.01f);

		Game.Tap("Mars");
		Until(() => ljf.mode == 5, 10);
		Game.Hold("Dust3", 3);
		Assert.True(dust.position.y > ground + 0.5f);
		// n still marks the lines before the end button, so the three Happy sounds come from this
		// second storm.
		Game.Wait(26);
		foreach (string happy in new[] { "Happy1", "Happy2", "Happy3" }) Assert.True(Run.Said("sound " + happy, n), happy);

		Game.Wait(6);
		Game.Tap("MarsCar");
		Assert.Equal(MARS_STATE.CAR, MarsControl.instance.mode);
		Game.Tap("EndButton");
		Game.Wait(0.3f);
		// In CAR mode the end button makes the rover grow within 0.3 s.
		Assert.True(MarsControl.instance.MarsCar.transform.localScale.x > 1.01f);
	}

	[Fact]
	public void SetModeMovesOneStepUpOrBackToClearSoTheEndButtonWorksFromDirty4()
	{
		Run.Scene("HuoXing");
		Game.Wait(6);
		LongJuanFengControl ljf = LongJuanFengControl.instance;
		// Pairs of the mode asked for and the mode expected, starting from 0. The jumps to 2 and 5
		// are ignored and 1 is taken. Then 3, 6 and -1 are ignored, 2 is taken, and 0 goes back to
		// clear.
		foreach (int[] step in new[] { new[] { 2, 0 }, new[] { 5, 0 }, new[] { 1, 1 }, new[] { 3, 1 }, new[] { 6, 1 }, new[] { -1, 1 }, new[] { 2, 2 }, new[] { 0, 0 } })
		{
			ljf.SetMode(step[0]);
			Assert.Equal(step[1], ljf.mode);
		}
		Assert.False(ljf.HuiChen[0].activeSelf || ljf.HuiChen[1].activeSelf);

		Game.Tap("Mars");
		Until(() => ljf.mode == 2, 6);
		// At mode 2 the end button is ignored: Mars stays in FENG and the storm goes on to mode 4.
		Game.Tap("EndButton");
		Game.Wait(0.1f);
		Assert.Equal(MARS_STATE.FENG, MarsControl.instance.mode);
		Until(() => ljf.mode == 4, 2);
		// At mode 4 it works: the tornado drops to 0 and Mars to DAIJI.
		Game.Tap("EndButton");
		Game.Wait(0.1f);
		Assert.Equal(0, ljf.mode);
		Assert.Equal(MARS_STATE.DAIJI, MarsControl.instance.mode);
	}
}

// The Earth job: the dry earth watered green by QiQi's gun, then flowers in its garden until it
// is left alone for 30 s.
using UnityEngine;
using Xunit;

public class DiQiuTests
{
	/// <summary>
	/// Reads the alpha of the material colour of one named part under the cloned earth. The tests
	/// tell dry from green by which of bole and Earth_floor reads 1.
	/// </summary>
	static float Alpha(string part)
	{
		return GameObject.Find("Tool/NormallEarth(Clone)/" + part).GetComponent<Renderer>().material.color.a;
	}

	static int Flowers { get { return GameObject.FindGameObjectsWithTag("Flowers").Length; } }

	/// <summary>
	/// Brings the scene to the first tap on the pipe, after the 12 s the first test checks.
	/// </summary>
	static void Dry()
	{
		Run.Scene("DiQiu");
		Game.Wait(12);
		Game.Tap("waterPipe");
	}

	// Up to the green, idle earth in its garden.
	static void Garden()
	{
		Dry();
		Game.Wait(16);
	}

	[Fact]
	public void DryEarthIsWateredGreenThenGrowsFlowersAndDriesAgainWhenLeftAlone()
	{
		Run.Scene("DiQiu");
		Game.Wait(12);
		Assert.True(Run.Said("sound FallDown") && Run.Said("anim Earth: Earth_QQ_Hudong1") && Run.Said("sound Earth: DiQiu/Thirst"));
		Assert.Equal(0f, Alpha("bole"));
		Assert.Equal(1f, Alpha("Earth_floor"));
		GameObject pipe = GameObject.Find("waterPipe(Clone)");
		// The pipe must be within 0.05 of its resting spot with its TipofScale start flag set
		// before the first tap below.
		Assert.True(Vector3.Distance(pipe.transform.position, new Vector3(-1.56f, 0.281f, -4.74f)) < 0.05f);
		Assert.True(pipe.GetComponent<TipofScale>().start);

		Game.Tap("waterPipe");
		Game.Wait(6);
		Assert.True(Run.Said("anim QiQi: QQ_Piaofu") && Run.Said("event 拟人地球-水枪") && Run.Said("sound Water: Water"));
		Assert.True(FXManager.instance.WaterGun.activeInHierarchy);
		Game.Tap("WaterGunTrigger");
		Assert.True(Run.Said("event 拟人地球-喷水-调整水枪"));
		Game.Wait(10);
		Assert.True(Run.Said("sound Happy: Happy") && Run.Said("anim QiQi: QQ_Huanghu"));
		Assert.Equal(1f, Alpha("bole"));
		Assert.Equal(0f, Alpha("Earth_floor"));
		Assert.NotNull(GameObject.Find("Finger(Clone)"));

		// n is the line count before the garden phase, and the Said and Lines calls below take it
		// as their starting point.
		int n = Player.Lines.Count;
		Game.Tap("Earth_floor");
		Game.Wait(2.5f);
		// A second tap on open ground 2.5 s later blooms again, giving two flower events and two
		// Flowers.
		Game.TapAt(new Vector3(1.5f, 0, -3.5f));
		Game.Wait(2.5f);
		Assert.Equal(2, Run.Lines("event 拟人地球-草地开花", n).Length);
		Assert.True(Run.Said("sound Clap", n) && Run.Said("sound Flower: Flower", n));
		Assert.Equal(2, Flowers);
		Game.Tap("water");
		Assert.True(Run.Said("sound TouchWater", n));
		Game.Wait(1);
		Game.Tap("Earth");
		Assert.True(Run.Said("sound Earth: DiQiu/Hi", n));
		Assert.True(Vector3.Distance(QiMiaoControl.instance.QIQI.position, new Vector3(4.5f, 1.2f, -2.45f)) < 0.01f);

		n = Player.Lines.Count;
		// The 31 s are counted from the last touch (the Earth tap): Hudong1 and Dieaway play again
		// and every flower is gone.
		Game.Wait(31);
		Assert.True(Run.Said("anim Earth: Earth_QQ_Hudong1", n) && Run.Said("sound Dieaway", n));
		Assert.Equal(0, Flowers);
	}

	[Fact]
	public void FlowersKeepPointTwoApartAndOnePointFourFromTheTree()
	{
		Garden();
		Vector3[] taps = {
			new Vector3(-1, 0, -4), new Vector3(-1.1f, 0, -4), new Vector3(-1.25f, 0, -4),
			new Vector3(3, 0, -0.8f), new Vector3(3, 0, -1)
		};
		// Expected count after each tap. The second tap, 0.1 from the first, is refused and the
		// third, 0.25 away, grows, matching the 0.2 spacing. The fourth is refused and the fifth,
		// 0.2 further along z, grows, matching the limit near the tree.
		int[] grown = { 1, 1, 2, 2, 3 };
		for (int i = 0; i < taps.Length; i++)
		{
			Game.TapAt(taps[i]);
			Game.Wait(0.2f);
			Assert.Equal(grown[i], Flowers);
		}
		Assert.Equal(3, Run.Lines("event 拟人地球-草地开花").Length);
	}

	[Fact]
	public void TheEarthTurnsGreenOnlyPastThe350thHit()
	{
		Dry();
		// Steps single frames, at most 300 (5 s), until the water-gun event line appears, so the
		// waits below count from that frame.
		for (int i = 0; i < 300 && !Run.Said("event 拟人地球-水枪"); i++) Player.Frame();
		// QiQi's watering intro plays out before its loop and the water start.
		Animation qiqi = QiMiaoControl.instance.QIQI.GetComponent<Animation>();
		Game.Wait(0.8f);
		Assert.True(qiqi.IsPlaying("QQ_Jiaoshui") && !qiqi.IsPlaying("QQ_Jiaoshui1"));
		Assert.False(FXManager.instance.WaterGun.activeInHierarchy);
		for (int i = 0; i < 60 && !FXManager.instance.WaterGun.activeInHierarchy; i++) Player.Frame();
		// Player.Run rounds (350/60)/(1/60) to exactly 350 frames. The earth must still be partly
		// dry after them and turn green on the very next frame.
		Game.Wait(350 / 60f);
		Assert.True(qiqi.IsPlaying("QQ_Jiaoshui1"));
		Assert.False(Run.Said("Earth_QQ_Hudong2"));
		Assert.True(Alpha("bole") < 1);
		Player.Frame();
		Assert.True(Run.Said("anim Earth: Earth_QQ_Hudong2"));
		Assert.Equal(1f, Alpha("bole"));
		Assert.Equal(0f, Alpha("Earth_floor"));
		Assert.False(FXManager.instance.WaterGun.activeInHierarchy);
	}

	[Fact]
	public void ATouchRestartsTheThirtySecondsBeforeTheGardenWithers()
	{
		Garden();
		Game.Tap("Earth_floor");
		Game.Wait(20);
		Game.Tap("water");
		int n = Player.Lines.Count;
		// The water tap came 20 s after the Earth_floor tap. Nothing has withered 29.5 s after the
		// water tap and everything is gone by 31 s, so the 30 s count restarted at the later
		// touch.
		Game.Wait(29.5f);
		Assert.False(Run.Said("Earth_QQ_Hudong1", n));
		Assert.Equal(1, Flowers);
		Game.Wait(1.5f);
		Assert.True(Run.Said("anim Earth: Earth_QQ_Hudong1", n));
		Assert.Equal(0, Flowers);
	}
}

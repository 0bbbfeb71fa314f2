// The JinXing job: Venus falls and breathes, glows when tapped, the piano lights the stage, the wand
// makes her dance and the keys speed the dance up.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class JinXingTests
{
	/// <summary>
	/// Looked up afresh on each use.
	/// </summary>
	static Animation Venus { get { return GameObject.Find("Venus").GetComponent<Animation>(); } }
	static Material Glow { get { return GameObject.Find("Guang").GetComponent<Renderer>().material; } }

	/// <summary>
	/// Puts one touch of the given phase at the object's screen point and runs one frame. The touch
	/// stays in Player.Touches, so every later Player.Frame feeds it to Input again until it is
	/// replaced.
	/// </summary>
	static void Press(GameObject go, TouchPhase phase)
	{
		Player.Touches = new[] { new Touch { position = Camera.main.WorldToScreenPoint(go.transform.position), phase = phase } };
		Player.Frame();
	}

	[Fact]
	public void VenusGlowsLightsTheStageAndDancesToTheKeys()
	{
		Run.Scene("JinXing");
		Game.Wait(1);
		Game.Tap("Venus");
		Game.Tap("MoFaZhang");
		Game.Wait(4);
		// The Venus tap at 1 s brings no glow event by 5 s, while the tap after Jin_Huxi has
		// played does.
		Assert.False(Run.Said("event 拟人金星-金星发光"));
		Assert.True(Run.Said("anim Venus: Jin_Huxi"));
		Game.Tap("Venus");
		Assert.True(Run.Said("event 拟人金星-金星发光"));
		Game.Wait(9.5f);
		int n = Player.Lines.Count;
		Game.Tap("piano");
		Game.Wait(7.5f);
		foreach (string s in new[] { "event 拟人金星-钢琴", "sound MFBShow", "sound LightDown", "sound MagicDown" })
			Assert.True(Run.Said(s, n), s);
		// The piano phase must give exactly three LightUp sounds.
		Assert.Equal(3, Run.Lines("sound LightUp", n).Length);
		n = Player.Lines.Count;
		Game.Tap("MoFaZhang");
		Game.Wait(10);
		foreach (string s in new[] { "event 拟人金星-权杖", "anim Venus: Jin_Tiaowu0", "sound DanceBegin", "sound DanceLizi",
			"sound Venus: JinXing/SuperStar", "sound Venus: JinXing/Piano" })
			Assert.True(Run.Said(s, n), s);
		Assert.True(GameObject.Find("xingguang").activeSelf);
		n = Player.Lines.Count;
		Game.Tap("Do");
		Game.Tap("Mi");
		Assert.True(Run.Said("sound Do", n) && Run.Said("sound Mi", n));
		Assert.Equal(2, Run.Lines("event 拟人金星-琴键", n).Length);
		Assert.False(Run.Said("exception"));
	}

	[Fact]
	public void ATapWhileSheIdlesOrRestsGoesOnToTheSecondGlow()
	{
		Run.Scene("JinXing");
		Game.Wait(18);
		// At 18 s she is idling or resting, and a tap still reaches Jin_Kaixin0 within 3.1 s.
		Assert.True(Venus.IsPlaying("Jin_Daiji") || Venus.IsPlaying("Jin_Xiuxian"));
		Game.Tap("Venus");
		Game.Wait(3.1f);
		Assert.True(Venus.IsPlaying("Jin_Kaixin0"));
	}

	[Fact]
	public void GlowStepsEveryThreeSecondsThenRisesByATenthBelowOneWhileDancing()
	{
		Run.Scene("JinXing");
		Game.Wait(5);
		Game.Tap("Venus");
		// The third argument compares to three decimal places.
		Assert.Equal(0.3f, Glow.GetColor("_TintColor").a, 3);
		Game.Wait(3.1f);
		// Each 3 s step adds 0.3: 0.3, 0.6, 0.9, then back to breathing.
		Assert.Equal(0.6f, Glow.GetColor("_TintColor").a, 3);
		Game.Wait(3.1f);
		Assert.Equal(0.9f, Glow.GetColor("_TintColor").a, 3);
		Game.Wait(3.1f);
		Assert.True(Venus.IsPlaying("Jin_Huxi"));

		Game.Tap("MoFaZhang");
		Game.Wait(1);
		Assert.Equal(0.3f, Glow.GetColor("_TintColor").a, 3);
		Game.Tap("Venus");
		// While she dances a tap adds 0.1, and a second tap at once leaves 0.4.
		Assert.Equal(0.4f, Glow.GetColor("_TintColor").a, 3);
		Game.Tap("Venus");
		Assert.Equal(0.4f, Glow.GetColor("_TintColor").a, 3);
		Glow.SetColor("_TintColor", new Color(1, 1, 1, 0.95f));
		Game.Wait(0.2f);
		Game.Tap("Venus");
		// From 0.95 another tenth would pass 1, and the alpha must stay 0.95 rather than become 1.
		Assert.Equal(0.95f, Glow.GetColor("_TintColor").a, 3);
	}

	[Fact]
	public void KeysTiltAndSpeedUpTheDanceUntilSevenPressesLockThemForHalfASecond()
	{
		Run.Scene("JinXing");
		Game.Wait(5);
		Game.Tap("MoFaZhang");
		Game.Wait(10);
		GameObject sol = GameObject.Find("Sol");
		AnimationState dance = Venus["Jin_Tiaowu0"];
		Assert.Equal(0.8f, dance.speed, 3);
		int n = Player.Lines.Count;
		Press(sol, TouchPhase.Began);
		// Pressed, a key tilts 6 degrees about x and lifts the dance speed from 0.8 to 0.9.
		// Released, it tilts back to 0.
		Assert.Equal(6, sol.transform.eulerAngles.x, 2);
		Assert.Equal(0.9f, dance.speed, 3);
		Press(sol, TouchPhase.Ended);
		Assert.Equal(0, sol.transform.eulerAngles.x, 2);
		for (int i = 0; i < 7; i++) Game.Tap("Sol");
		Assert.Equal(7, Run.Lines("sound Sol", n).Length);
		Game.Wait(0.5f);
		Game.Tap("Sol");
		// Seven quick taps all sound, and after 0.5 s an eighth does too.
		Assert.Equal(8, Run.Lines("sound Sol", n).Length);

		dance.speed = 3;
		JinXingControl.instance.SpeedUpDance();
		JinXingControl.instance.SpeedUpDance();
		// Two speed-ups from 3 end at 3.1, not 3.2.
		Assert.Equal(3.1f, dance.speed, 3);
	}

	[Fact]
	public void PianoDimsTheLightsThenBeamsComeOnAndTheirColoursMove()
	{
		Run.Scene("JinXing");
		Game.Wait(5);
		Game.Tap("piano");
		Assert.True(RenderSettings.ambientLight == new Color(0.39f, 0.39f, 0.39f, 1));
		SceneManager m = GameObject.Find("SceneManager").GetComponent<SceneManager>();
		LightFx fx = m.fx[0].GetComponent<LightFx>();
		GameObject[] beams = m.LightBeam.Concat(m.SmallLightBeam).ToArray();
		float t0 = Time.time;
		float[] on = new float[beams.Length];
		List<string> moves = new List<string>();
		List<Color> floor = new List<Color> { fx.GetComponent<ParticleSystem>().startColor };
		List<float> floorAt = new List<float>();
		// 960 frames, 16 s of game time. on[i] keeps the first time beam i is active, with 0
		// meaning not yet. moves keeps each change of the big beams' colour indices as a string,
		// and floor keeps each new floor particle colour with its time in floorAt.
		for (int f = 0; f < 60 * 16; f++)
		{
			Player.Frame();
			for (int i = 0; i < beams.Length; i++) if (on[i] == 0 && beams[i].activeSelf) on[i] = Time.time - t0;
			string state = string.Join("", m.LightBeam.Select(b => System.Array.IndexOf(m.LightBeamColor, b.GetComponent<ParticleSystem>().startColor)));
			if (moves.Count == 0 || moves.Last() != state) moves.Add(state);
			Color c = fx.GetComponent<ParticleSystem>().startColor;
			if (c != floor.Last()) { floor.Add(c); floorAt.Add(Time.time - t0); }
		}
		// Beam start times after the tap, rounded to 0.1 s: the three big beams at 4, 5.5 and 7 s,
		// then the six small ones at 7, 8, 9, 7, 8 and 9 s.
		Assert.Equal(new[] { 4, 5.5f, 7, 7, 8, 9, 7, 8, 9 }, on.Select(t => (float)System.Math.Round(t, 1)));
		Assert.Equal(3, Run.Lines("sound LightUp").Length);
		// Each digit is one big beam's index in LightBeamColor. After all three start at 1, a
		// single non-zero index moves left to right, its value going 1, 2, 3 and back to 1.
		Assert.Equal(new[] { "111", "010", "001", "200", "020", "002", "300", "030", "003", "100" }, moves.Take(10));
		// The floor colour runs through fx.color 0 to 3 and repeats, changing every 1.95 to 2.1 s.
		Assert.Equal(new[] { 0, 1, 2, 3, 0, 1, 2, 3 }, floor.Take(8).Select(c => System.Array.IndexOf(fx.color, c)));
		Assert.All(floorAt.Zip(floorAt.Skip(1), (a, b) => b - a), d => Assert.InRange(d, 1.95f, 2.1f));

		// Setting the current planet index to 2 puts the ambient light back to white within one
		// frame.
		GlobalData.instance.CurPlanetIndex = 2;
		Player.Frame();
		Assert.True(RenderSettings.ambientLight == Color.white);
	}
}

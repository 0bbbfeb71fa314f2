// The Saturn scene (TuXing): the spinning-top game.
using UnityEngine;
using Xunit;

/// <summary>
/// Plays the Saturn scene through the shared Player and checks the spinning-top round from start to
/// end. Tapping Saturn starts a round and the top knocks balls out; the round is won once all four
/// are gone, or lost when Saturn is moved below the stage, and then it resets. Round brings a scene
/// to the point where play can start, and Touch feeds raw touches one frame at a time.
/// TuXingControl.instance holds the round's state, and its Tops array becomes null on a loss.
/// </summary>
public class TuXingTests
{
	static TuXingControl Saturn { get { return TuXingControl.instance; } }

	static float StarY(string colour) { return GameObject.Find("Star_" + colour).transform.position.y; }

	/// <summary>Loads the scene, taps Saturn once the camera has reached camerapoint02, lets the balls reach their places.</summary>
	static void Round()
	{
		Run.Scene("TuXing");
		Game.Wait(9);
		Game.Tap("Saturn");
		Game.Wait(6);
	}

	/// <summary>
	/// Each call sets one touch and advances exactly one frame, so a sequence of calls is a
	/// frame-by-frame gesture.
	/// </summary>
	static void Touch(Vector2 at, TouchPhase phase)
	{
		Player.Touches = new[] { new Touch { position = at, phase = phase } };
		Player.Frame();
	}

	[Fact]
	public void TappingSaturnStartsARoundWhereTheTopKnocksABallOutAndIsHeldNearTheStage()
	{
		Run.Scene("TuXing");
		Game.Wait(9);
		Assert.True(Run.Said("anim Saturn: Tu_Daiji"));
		// The log length is marked here, so the checks with since only see lines printed after the
		// tap.
		int since = Player.Lines.Count;
		Game.Tap("Saturn");
		Game.Wait(1);
		Assert.True(Run.Said("event 拟人土星-点土星开始游戏", since));
		Assert.True(Run.Said("sound Saturn: TuXing/Begin", since));
		Assert.NotNull(Saturn.TopSelf);
		// The slide hint on screen moves (it started on the prefab before the fix).
		Assert.True(GameObject.Find("finger").transform.position.z > -2);
		GameObject[] waves = GameObject.Find("WeiLang").GetComponent<WeiLangCrol>().weilang;
		Assert.True(waves[0].activeSelf && !waves[2].activeSelf);

		Game.Wait(5);
		Assert.Null(GameObject.Find("Tipofslideobj(Clone)"));
		// After five more seconds the first ball has arrived at top_cheng_Tarpos.
		Assert.True(Vector3.Distance(Saturn.Tops[0].transform.position, Saturn.top_cheng_Tarpos.position) < 0.1f);
		Game.Drag("TopSelf", "top_cheng");
		Game.Wait(3);
		// Unity's == reports a destroyed ball as null. Only the cheng ball is knocked out, so its
		// star rises above zero while the fen star stays below.
		Assert.True(Saturn.Tops[0] == null && Saturn.Tops[1] != null);
		Assert.True(StarY("cheng") > 0 && StarY("fen") < 0);
		Assert.False(Run.Said("sound Saturn: TuXing/Fail"));

		// Flung off the stage: Fail, and the leash holds it about 3.7 from Target.
		Game.Drag("TopSelf", new Vector3(0, 0.35f, -4.6f));
		Game.Wait(3);
		Assert.True(Run.Said("sound Saturn: TuXing/Fail"));
		// The top ends between 3.5 and 3.75 from Target instead of flying away.
		Assert.InRange(Vector3.Distance(Saturn.TopSelf.transform.position, Saturn.Target.transform.position), 3.5f, 3.75f);
		Assert.False(Run.Said("exception"));
	}

	[Fact]
	public void TheRoundIsWonOnlyWhenAllFourBallsAreGoneAndComesBackFourSecondsLater()
	{
		Round();
		int since = Player.Lines.Count;
		GameObject top = Saturn.TopSelf;
		for (int i = 0; i < 4; i++)
		{
			Assert.False(Run.Said("event 拟人土星-取得胜利", since));
			// The top is placed straight onto each ball, and a tenth of a second is enough for the
			// contact to remove it. The win event must not appear before the fourth ball goes.
			top.transform.position = Saturn.Tops[i].transform.position;
			Game.Wait(0.1f);
			Assert.True(Saturn.Tops[i] == null);
		}
		Assert.True(Run.Said("event 拟人土星-取得胜利", since));
		foreach (string s in new[] { "anim Saturn: Tu_Success", "sound FireWork: FireWork", "sound Win: Win", "sound Saturn: TuXing/Success" })
			Assert.True(Run.Said(s, since), s);
		Assert.True(Saturn.Fireworks.activeSelf);
		Assert.False(top.activeSelf);
		Assert.All(new[] { "cheng", "fen", "lan", "lv" }, c => Assert.True(StarY(c) > 0));

		// At 3.6 seconds the idle animation is back but the stars are still up. By 4.1 seconds
		// they are below and four fresh balls exist, none with star set.
		Game.Wait(3.6f);
		Assert.True(Run.Said("anim Saturn: Tu_Daiji", since));
		Assert.True(StarY("lv") > 0);
		Game.Wait(0.5f);
		Assert.All(new[] { "cheng", "fen", "lan", "lv" }, c => Assert.True(StarY(c) < 0));
		Assert.Equal(4, Saturn.Tops.Length);
		Assert.All(Saturn.Tops, b => Assert.True(b != null && !b.GetComponent<TopControl>().star));
		Assert.False(Run.Said("exception"));
	}

	[Fact]
	public void SaturnEnteringDeadTopEndsTheRoundLost()
	{
		Round();
		int since = Player.Lines.Count;
		GameObject[] balls = Saturn.Tops;
		// Nothing in the scripts moves her there; as if she had fallen under the stage.
		Saturn.transform.position = new Vector3(0, -3, 5.5f);
		Game.Wait(0.1f);
		// A loss clears Tops and destroys every ball, while the stars stay down and no win sounds
		// play.
		Assert.Null(Saturn.Tops);
		Assert.All(balls, b => Assert.True(b == null));
		Assert.False(Saturn.TopSelf.activeSelf);
		Assert.True(Run.Said("anim Saturn: Tu_Fail", since));
		Game.Wait(2.5f);
		Assert.True(Run.Said("anim Saturn: Tu_Daiji", since));
		Assert.False(Run.Said("Tu_Success", since) || Run.Said("sound Win", since) || Saturn.Fireworks.activeSelf);
		Assert.False(Run.Said("event 拟人土星-取得胜利", since));
		Assert.True(StarY("cheng") < 0);
		Game.Wait(2);
		Assert.Equal(4, Saturn.Tops.Length);
		// A drag back in idle finds no top to push.
		Game.Drag("Saturn", new Vector3(2, 0, 0));
		Assert.False(Run.Said("exception"));
	}

	[Fact]
	public void EachDragStepIsClampedToTwentyPixelsASideThenDividedByThirty()
	{
		Round();
		Rigidbody top = Saturn.TopSelf.GetComponent<Rigidbody>();
		Vector2 at = new Vector2(500, 300);
		Touch(at, TouchPhase.Began);
		Touch(at += new Vector2(2, 2), TouchPhase.Moved);
		// The step of 100,-100 is clamped to 20,-20 and divided by 30, which gives about 0.667 and
		// -0.667. Screen y maps onto world z.
		Touch(at += new Vector2(100, -100), TouchPhase.Moved);
		Touch(at, TouchPhase.Stationary);
		Touch(at, TouchPhase.Stationary);
		Vector3 v = top.velocity * top.mass;
		Assert.InRange(v.x, 0.6f, 0.67f);
		Assert.InRange(v.z, -0.67f, -0.6f);

		// The velocity is zeroed so the second step is measured alone: -90,12 is clamped to
		// -20,12, giving about -0.667 and 0.4.
		top.velocity = Vector3.zero;
		Touch(at += new Vector2(-90, 12), TouchPhase.Moved);
		Touch(at, TouchPhase.Stationary);
		Touch(at, TouchPhase.Stationary);
		v = top.velocity * top.mass;
		Assert.InRange(v.x, -0.67f, -0.6f);
		Assert.InRange(v.z, 0.36f, 0.4f);
		Touch(at, TouchPhase.Ended);
		// Player.Touches is static; if it were left set, later frames would keep receiving this
		// touch.
		Player.Touches = new Touch[0];
	}
}

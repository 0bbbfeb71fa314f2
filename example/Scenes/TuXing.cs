// The TuXing scene, built by the host with placeholder art. Saturn stands behind a square stage
// (7 x 7, its top at y 0) where her top rolls; four coloured balls wait beside her and roll onto
// the stage when a round starts. The camera looks down on the stage from the -z side, so screen
// right is world x and screen up is mostly world z.
using UnityEngine;

public static class TuXing
{
	public static void Build()
	{
		Transform point01 = View("camerapoint01", new Vector3(0, 4, 5), 45);
		Transform point02 = View("camerapoint02", new Vector3(0, 0.5f, 2.5f), 55);
		Transform point03 = View("camerapoint03", new Vector3(0, 0, 0.5f), 65);
		Art.Stage(point01.position, point01.eulerAngles).gameObject.AddComponent<ShakeCamera>();

		// The stage: the platform the top rolls on and, below it, the " DeadTop" zone; in the
		// Ignore Raycast layer (2), so taps and the top's look down pass through it.
		GameObject stage = Art.Make("ScenePrefab");
		Art.Box(Art.Make("Platform", new Vector3(0, -0.25f, 0), stage.transform), new Vector3(7, 0.5f, 7));
		GameObject dead = Art.Make(" DeadTop", new Vector3(0, -3, 0), stage.transform);
		Art.Box(dead, new Vector3(20, 1, 20), true);
		dead.layer = 2;
		Art.Prefab(stage);

		// The four balls (tops, tagged "Top" as Saturn's hit effects look for): waiting beside her,
		// pulsing as a "tap me" hint; no gravity, the stage carries them.
		string[] colours = { "cheng", "fen", "lan", "lv" };
		Color[] paints = { new Color(1, 0.5f, 0), new Color(1, 0.6f, 0.8f), new Color(0, 0.4f, 1), new Color(0, 0.8f, 0.2f) };
		float[] waitX = { -2.5f, -1.7f, 1.7f, 2.5f }, placeX = { -2.4f, -0.8f, 0.8f, 2.4f }, placeZ = { 2.4f, 2.8f, 2.8f, 2.4f };
		GameObject[] balls = new GameObject[4];
		Transform[] places = new Transform[4];
		for (int i = 0; i < 4; i++)
		{
			GameObject ball = Art.Make("top_" + colours[i], new Vector3(waitX[i], 0.35f, 4.2f));
			ball.tag = "Top";
			Art.Ball(ball, 0.3f);
			Art.Paint(ball, paints[i]);
			ball.AddComponent<Rigidbody>().useGravity = false;
			ball.AddComponent<TopControl>();
			ball.AddComponent<TipofScale>().start = true;
			balls[i] = Art.Prefab(ball);
			places[i] = Art.Make("top_" + colours[i] + "_Tarpos", new Vector3(placeX[i], 0.35f, placeZ[i])).transform;
			Art.Paint(Art.Make("Star_" + colours[i], new Vector3(waitX[i], -1, 6.5f)), new Color(1, 0.9f, 0));
		}

		// Saturn's own top: no gravity (the stage carries it) and a drag that lets it stop.
		GameObject top = Art.Make("TopSelf", new Vector3(0, 0.35f, -2.5f));
		Art.Ball(top, 0.35f);
		Art.Paint(top, new Color(0.9f, 0.8f, 0.5f));
		Rigidbody rolling = top.AddComponent<Rigidbody>();
		rolling.mass = 2;
		rolling.drag = 1;
		rolling.useGravity = false;
		Art.Prefab(top);
		Art.Make("Target", new Vector3(0, 0.35f, 0));

		GameObject slide = Art.Make("Tipofslideobj", new Vector3(0, 0.8f, -2.5f));
		GameObject finger = Art.Make("finger", slide.transform);
		Art.Paint(finger, Color.white);
		Art.Place<tipofpositionforscreen>(finger, f => f.distance = new Vector3(0, 0, 3));
		Art.Prefab(slide);
		GameObject small = Up(Art.Make("SmallHitPre")), big = Up(Art.Make("BigHitPre"));
		Art.Prefab(small);
		Art.Prefab(big);

		// The waves across the middle of the stage, shown by WeiLangCrol; its trigger covers them.
		GameObject weiLang = Art.Make("WeiLang", new Vector3(0, 0.35f, 0.5f));
		Art.Box(weiLang, new Vector3(7, 1, 1.2f), true);
		GameObject[] waves = new GameObject[3];
		for (int i = 0; i < 3; i++)
		{
			waves[i] = Art.Make("weilang" + i, new Vector3(-2.3f + 2.3f * i, 0.35f, 0.5f), weiLang.transform);
			Art.Paint(waves[i], Color.blue);
			waves[i].SetActive(false);
		}
		Art.Place<WeiLangCrol>(weiLang, w => w.weilang = waves);
		Art.Make("FingerGestures").AddComponent<DragRecognizer>();

		GameObject qiMiao = Art.Make("QiMiaoControl");
		Transform qiqi = Art.Make("QiQi", new Vector3(-4.5f, 0, 5), qiMiao.transform).transform;
		Transform miaomiao = Art.Make("MiaoMiao", new Vector3(4.5f, 0, 5), qiMiao.transform).transform;
		Art.Place<QiMiaoControl>(qiMiao, q => { q.QIQI = qiqi; q.MIAOMIAO = miaomiao; });
		Transform pointOfMiaoMiao = Art.Make("PointofMiaoMiao", new Vector3(3.5f, 0, 5.5f)).transform;

		Art.Resource("AudioPrefabs/TuXing/" + GlobalData.instance.cLanguage + "/TuXing", Art.Voices("TuXing", null, "Success", "Fail", "Begin"));

		// Saturn: stands behind the stage; a kinematic Rigidbody, as a moving character's collider has
		// (DragTouched also expects one), so her collider reports the triggers it enters.
		GameObject saturn = Art.Make("Saturn", new Vector3(0, 1.5f, 5.5f));
		Art.Clips(saturn, "Tu_Diaoxia:2", "Tu_Diaoxia1:1", "Tu_Daiji:2:loop", "Tu_Xiuxian:2:loop", "Tu_Xuanzhuan:1:loop", "Tu_Success:3", "Tu_Fail:2");
		Art.Speaker(saturn);
		Art.Box(saturn, new Vector3(2.5f, 3, 1.5f));
		saturn.AddComponent<Rigidbody>().isKinematic = true;
		GameObject look = Art.Make("Body", saturn.transform), shadow = Art.Make("Shadow", new Vector3(0, 0.01f, 5.5f), saturn.transform);
		Art.Paint(look, new Color(0.9f, 0.7f, 0.4f));
		Art.Paint(shadow, new Color(0, 0, 0, 0.5f));
		GameObject voice = Art.Voices("voice", saturn.transform, "FallDown", "FireWork", "Win");
		GameObject fireworks = Up(Art.Make("Fireworks", new Vector3(0, 4, 5.5f)));
		fireworks.SetActive(false);

		Art.Place<TuXingControl>(saturn, t =>
		{
			t.camerapoint01 = point01;
			t.camerapoint02 = point02;
			t.camerapoint03 = point03;
			t.ScenePrefab = stage;
			t.TopPrefab = balls;
			t.SmallHitPre = small;
			t.BigHitPre = big;
			t.TopSelfPrefab = top;
			t.Body = new[] { look };
			t.Shadow = shadow;
			t.Tipofslideobj = slide;
			t.top_cheng_Tarpos = places[0];
			t.top_fen_Tarpos = places[1];
			t.top_lan_Tarpos = places[2];
			t.top_lv_Tarpos = places[3];
			t.PointofMiaoMiao = pointOfMiaoMiao;
			t.Fireworks = fireworks;
			t.voice = voice;
		});
	}

	/// <summary>A camera place looking down at the given point from 20 units away.</summary>
	static Transform View(string name, Vector3 at, float pitch)
	{
		Transform t = Art.Make(name, at - Quaternion.Euler(pitch, 0, 0) * Vector3.forward * 20).transform;
		t.eulerAngles = new Vector3(pitch, 0, 0);
		return t;
	}

	/// <summary>Particles aimed straight up, at nothing.</summary>
	static GameObject Up(GameObject go)
	{
		go.transform.eulerAngles = new Vector3(-90, 0, 0);
		Art.Particles(go);
		return go;
	}
}

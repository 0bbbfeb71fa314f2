// The JinXing scene, built by the host with placeholder art: Venus on a stage, the piano that lights
// it, the cat's wand she dances with and the keyboard that slides in (to the point JinXingControl.ShowPaino
// fixes) in front of her. The camera looks along +z from z = -20; every particle system looks along
// +z too, into the empty back of the stage, so none of them reaches a collider.
using UnityEngine;

public static class JinXing
{
	public static void Build()
	{
		Transform point01 = Art.Make("camerapoint01", new Vector3(0, 1.5f, -20)).transform;
		Transform point02 = Art.Make("camerapoint02", new Vector3(0, 0, -20)).transform;
		Art.Stage(point01.position, Vector3.zero);

		// 声音资源：脚本给 SuperStar 和 Piano 换上剪辑
		Art.Resource("AudioPrefabs/JinXing/" + GlobalData.instance.cLanguage + "/JinXing",
			Art.Voices("JinXing", null, "SuperStar", "Piano"));

		// Prefabs: the stage (no colliders), the keyboard above the screen, the wand at the right.
		GameObject stage = Art.Make("JinXingScene", new Vector3(0, 0, 4));
		Art.Make("Floor", new Vector3(0, -3.5f, 4), stage.transform);
		Art.Make("Curtain", new Vector3(0, 1, 5), stage.transform);
		Art.Prefab(stage);

		GameObject keyboard = Art.Make("Keyboard", new Vector3(-0.12f, 7.5f, -12.56f));
		string[] keys = { "Do", "Re", "Mi", "Fa", "Sol", "La", "Si" };
		for (int i = 0; i < keys.Length; i++)
		{
			GameObject key = Art.Make(keys[i], keyboard.transform.position + new Vector3(0.9f * i - 2.7f, 0, 0), keyboard.transform);
			key.AddComponent<PianoKey>();
			Art.Speaker(key, Art.Sound(keys[i], 0.5f));
			Art.Box(key, new Vector3(0.8f, 0.6f, 0.3f));
		}
		Art.Prefab(keyboard);

		GameObject wand = Art.Make("MoFaZhang", new Vector3(5.5f, 2.5f, -2));
		Art.Box(wand, new Vector3(0.5f, 2, 0.5f));
		Art.Prefab(wand);

		// Venus, with her glow, streamers, shadow, mirror, hand and voices.
		GameObject venus = Art.Make("Venus", new Vector3(0, -0.5f, 0));
		Art.Ball(venus, 2);
		Art.Speaker(venus);
		Art.Clips(venus, "Jin_Diaoxia:4.5", "Jin_Huxi:2:loop", "Jin_Daiji:3", "Jin_Xiuxian:3", "Jin_Zixin0:2.5",
			"Jin_Kaixin0:1", "Jin_Kaixin1:1.5:loop", "Jin_Zilian0:1", "Jin_Zilian1:1.5:loop", "Jin_Tiaowu:2", "Jin_Tiaowu0:2:loop");
		GameObject guang = Art.Make("Guang", venus.transform);
		Art.Particles(guang);
		Art.Paint(guang, Color.white).sharedMaterial.SetColor("_TintColor", new Color(1, 0.85f, 0.4f, 0));
		Art.Particles(Art.Make("xingguang", venus.transform));
		GameObject shadow = Art.Make("Shadow", new Vector3(0, -2.6f, 0.5f), venus.transform);
		shadow.SetActive(false);
		GameObject jingzi = Art.Make("Jingzi", new Vector3(2.6f, -1.5f, 0.5f), venus.transform);
		GameObject hand = Art.Make("mftoVenus", new Vector3(-1.8f, 0.2f, -1), venus.transform);
		GameObject voice = Art.Voices("voice", venus.transform, "FallDown", "Daiji1", "Daiji2", "Sport", "MagicGoToHand",
			"MFBShow", "LightDown", "MagicDown", "DanceBegin", "DanceLizi", "LightUp");
		voice.transform.Find("LightUp").GetComponent<AudioSource>().clip = Art.Sound("LightUp", 1);

		GameObject piano = Art.Make("piano", new Vector3(-4.5f, -3, 0));
		Art.Box(piano, new Vector3(2.5f, 1.2f, 1));
		piano.AddComponent<TipofScale>();

		// QiQi at the left; the cat at the right, under the wand it shows.
		Transform miaoPoint = Art.Make("PointofMiao", new Vector3(5.2f, -3.3f, -1)).transform;
		Transform qiqiPoint = Art.Make("PointofQiQi", new Vector3(-5.2f, 1.5f, -1)).transform;
		GameObject qiqi = Art.Make("QIQI", qiqiPoint.position), miao = Art.Make("MIAOMIAO", miaoPoint.position);
		GameObject miaoWand = Art.Make("MiaoFaZhang", miao.transform);
		miaoWand.SetActive(false);
		Art.Place<QiMiaoControl>(Art.Make("QiMiaoControl"), q => { q.QIQI = qiqi.transform; q.MIAOMIAO = miao.transform; q.MiaoFaZhang = miaoWand; });

		Art.Place<JinXingControl>(venus, j =>
		{
			j.camerapoint01 = point01; j.camerapoint02 = point02;
			j.ScenePrefab = stage; j.KeyboardPrefab = keyboard; j.MoFaZhangPrefab = wand;
			j.PointofMiao = miaoPoint; j.PointofQiQi = qiqiPoint;
			j.mftoVenus = hand; j.piano = piano.transform;
			j.Guang = guang.GetComponent<ParticleSystem>(); j.Shadow = shadow; j.Jingzi = jingzi; j.voice = voice;
		});

		// The light show over the stage: spot, big and small beams, and the floor light (LightFx) among fx.
		GameObject lights = Art.Make("SceneManager", new Vector3(0, 4.5f, 1));
		GameObject[] beams = new GameObject[3], small = new GameObject[6];
		for (int i = 0; i < 3; i++) Art.Particles(beams[i] = Art.Make("LightBeam" + i, new Vector3(3f * i - 3, 4.5f, 1), lights.transform));
		for (int i = 0; i < 6; i++) Art.Particles(small[i] = Art.Make("SmallLightBeam" + i, new Vector3(2f * i - 5, 4, 1), lights.transform));
		Color pink = new Color(1, 0.4f, 0.7f), blue = new Color(0.4f, 0.6f, 1), gold = new Color(1, 0.9f, 0.3f);
		GameObject fx = Art.Make("LightFx", new Vector3(0, -3.8f, 1), lights.transform);
		Art.Particles(fx);
		Art.Place<LightFx>(fx, f => { f.color = new[] { pink, blue, gold, new Color(0.6f, 1, 0.5f) }; f.StartColor = pink; });
		fx.SetActive(false);
		GameObject spot = Art.Make("slight", lights.transform);
		Art.Place<SceneManager>(lights, m =>
		{
			m.slight = spot; m.SWaiteForSecond = 0.5f;
			m.LightBeam = beams; m.SmallLightBeam = small; m.fx = new[] { fx };
			m.LightBeamColor = new[] { new Color(1, 1, 1, 0.5f), pink, blue, gold };
		});
		Art.Place<LightOnAndOff>(Art.Make("LightOnAndOff"), l => l.inten = 0.39f);
	}
}

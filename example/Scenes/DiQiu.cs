// The DiQiu scene, built by the host with placeholder art: the earth standing on its garden (floor,
// lake, tree, rock), the pipe QiQi fetches, her water gun, and behind the earth the panel the
// child taps to aim the water. The camera looks 30 degrees down on the ground (y = 0).
using UnityEngine;

public static class DiQiu
{
	static Vector3 V(float x, float y, float z) { return new Vector3(x, y, z); }

	static GameObject Thing(string name, Vector3 at, Color color, Transform parent = null)
	{
		GameObject go = Art.Make(name, at, parent);
		Art.Paint(go, color);
		return go;
	}

	static GameObject Prefab(string name, Vector3 at, Color color)
	{
		return Art.Prefab(Thing(name, at, color));
	}

	static readonly Color dry = new Color(0.6f, 0.45f, 0.25f, 1);

	static Material Dry(string name)
	{
		Material m = new Material();
		m.name = name;
		m.color = dry;
		return m;
	}

	public static void Build()
	{
		Vector3 from = V(0, 8, -12), look = V(30, 0, 0);
		Art.Stage(from, look);
		GameObject start = Art.Make("camerapoint01", from);
		start.transform.eulerAngles = look;
		GameObject play = Art.Make("camerapoint02", V(0, 7.5f, -11.5f));
		play.transform.eulerAngles = look;

		Color green = new Color(0.3f, 0.7f, 0.3f, 1), brown = new Color(0.5f, 0.35f, 0.2f, 1);
		Color blue = new Color(0.3f, 0.5f, 0.9f, 1), yellow = new Color(1, 0.9f, 0.3f, 1);

		// The earth, standing on the ground, with its dry skin (EarthGanku[0]) and its sweat.
		GameObject earth = Thing("Earth", V(0, 1.4f, -2), blue);
		Art.Clips(earth, "Earth_Diaoxia:1.5", "Earth_Diaoxia1:1.5", "Earth_QQ_Hudong1:2", "Earth_QQ_Hudong1_Loop:2:loop",
			"Earth_QQ_Hudong2:2:loop", "Earth_Daiji:3:loop", "Earth_ClickHudong:1.5", "Earth_Xiuxian:2", "Earth_Zhonghua:2", "Earth_Run:2");
		Art.Speaker(earth);
		Art.Ball(earth, 1.2f);
		Material[] ganku = { Dry("Earth_ganku"), Dry("floor_ganku") };
		Art.Make("ganku", earth.transform).AddComponent<Renderer>().sharedMaterial = ganku[0];
		GameObject han = Art.Make("ParticeHan", earth.transform.position + V(0, 1.2f, 0), earth.transform);
		han.transform.eulerAngles = V(-90, 0, 0);
		Art.Particles(han);
		GameObject shadow = Thing("Shadow", V(0, 0.01f, -2), new Color(0, 0, 0, 0.5f));
		shadow.SetActive(false);
		GameObject voice = Art.Voices("voice", earth.transform,
			"FallDown", "Dieaway", "DieawayEnd", "Happy", "Water", "WakeUp", "TouchWater", "Clap", "Flower");
		Art.Resource("AudioPrefabs/DiQiu/" + GlobalData.instance.cLanguage + "/DiQiu", Art.Voices("DiQiu", null, "Flower", "Thirst", "Hi"));

		// The garden: Earth_floor's own colour is the dry ground (clear while green); its origin is on
		// the ground in front of the earth, its box the whole ground. The lake lies on it.
		GameObject land = Art.Make("NormallEarth");
		Art.Box(Thing("Earth_floor", V(0, 0, -3), new Color(dry.r, dry.g, dry.b, 0), land.transform), V(14, 0.5f, 10)).center = V(0, -0.25f, 2);
		Art.Box(Thing("water", V(-3.5f, 0, 1.5f), blue, land.transform), V(3, 0.1f, 2));
		Thing("bole", V(3, 1, 0.5f), brown, land.transform);
		Thing("rock", V(-5.5f, 0.5f, 0), new Color(0.5f, 0.5f, 0.5f, 1), land.transform);
		Art.Clips(Thing("leaf", V(3, 2.5f, 0.5f), green, land.transform), "leaf:2");
		Art.Make("ganku", V(0, 0.01f, -1), land.transform).AddComponent<Renderer>().sharedMaterial = ganku[1];
		Art.Prefab(land);
		Art.Make("Box", V(3, 0, 0.5f));

		// The pipe waits above the ground, hidden until the earth is dry.
		GameObject pipe = Thing("waterPipe", V(-1.56f, 6.879f, -4.74f), new Color(0.4f, 0.6f, 0.8f, 1));
		Art.Box(pipe, V(0.6f, 0.6f, 0.6f));
		pipe.AddComponent<TipofScale>();
		pipe.SetActive(false);
		Art.Prefab(pipe);
		GameObject finger = Prefab("Finger", V(-1, 0.8f, -3.5f), new Color(1, 0.8f, 0.7f, 1));
		finger.AddComponent<Tipoffinger>();

		// QiQi at home, facing the earth; where she takes the pipe, her gun is level with the earth's
		// centre and its water (turned back, as the aiming sets the gun's forward away from the aim
		// point) flies at the earth.
		GameObject qiqi = Thing("QiQi", V(4.5f, 1.2f, -2.45f), new Color(1, 0.6f, 0.7f, 1));
		qiqi.transform.eulerAngles = V(0, -90, 0);
		Art.Clips(qiqi, "QQ_Daiji:2:loop", "QQ_Piaofu:1:loop", "QQ_Jiaoshui:1", "QQ_Jiaoshui1:1:loop", "QQ_Huanghu:2");
		Vector3 point = V(-3.5f, 1.2f, -2.45f), hand = V(-0.5f, 0.2f, 0);
		GameObject gun = Thing("shuiqiang", qiqi.transform.position + hand, new Color(1, 0.5f, 0.1f, 1), qiqi.transform);
		gun.transform.forward = point + hand - earth.transform.position;
		GameObject water = Art.Make("WaterGun", gun.transform);
		water.transform.localRotation = Quaternion.Euler(0, 180, 0);
		Art.Particles(water);
		gun.SetActive(false);
		Art.Place<QiMiaoControl>(Art.Make("QiMiao"), q => { q.QIQI = qiqi.transform; q.Tools = new[] { gun }; });
		Art.Place<FXManager>(Art.Make("FXManager"), fx => fx.WaterGun = water);
		Art.Box(Art.Make("WaterGunTrigger", V(0, 0.7f, 0)), V(12, 4, 0.2f), true).center = V(0, 1.3f, 0);
		GameObject arrows = Art.Make("arrows");
		Art.Place<Tipofarrows>(arrows, a => a.arrows = new[] {
			Thing("arrow", V(-2.5f, 2.2f, -2.4f), yellow, arrows.transform), Thing("arrow", V(-1.8f, 2.6f, -2.4f), yellow, arrows.transform) });

		Art.Place<EarthControl>(earth, e =>
		{
			e.camerapoint01 = start.transform;
			e.camerapoint02 = play.transform;
			e.ScenePrefab = land;
			e.waterPipePrefab = pipe;
			e.wallPrefab = Prefab("wall", V(0, 2.5f, 4.5f), new Color(0.6f, 0.8f, 1, 1));
			e.FingerPrefab = finger;
			e.GuangxiaoPrefab = Prefab("Guangxiao", V(-1, 0.02f, -3.5f), yellow);
			e.Flowers = new[] { Prefab("Flower01", Vector3.zero, new Color(1, 0.3f, 0.3f, 1)), Prefab("Flower02", Vector3.zero, yellow), Prefab("Flower03", Vector3.zero, Color.white) };
			e.Shuibo = Prefab("Shuibo", Vector3.zero, Color.white);
			e.Shadow = shadow;
			e.ParticeHan = han;
			e.EarthGanku = ganku;
			e.PointofQiQi = Art.Make("PointofQiQi", point).transform;
			e.voice = voice;
		});
	}
}

// The HuoXing scene, built by the host with placeholder art. Mars stands at the origin on the storm
// ground (LJFengArea, layer 8, between two walls tagged left1 on layer 12, with the dust to its right
// and QiQi and MiaoMiao beyond the left wall); the rover waits on its own floor further right, round
// CarArea. camerapoint02 looks at Mars and the rover, camerapoint03 down on the rover's floor. The
// interface (jewel picture, dig bar, end button) rides on the camera.
using UnityEngine;

public static class HuoXing
{
	public static void Build()
	{
		Transform cam = Art.Stage(new Vector3(0.5f, 11.5f, -13.5f), new Vector3(30, 0, 0)).transform;

		// Mars: body, shadow, the change effect, the three camera points and the voices.
		GameObject mars = Art.Make("Mars", new Vector3(0, 1.5f, 0));
		Art.Ball(mars, 1.5f);
		Art.Clips(mars, "Mars_Diaoxia:2", "Mars_Diaoxia1:3.5", "Mars_Daiji:2:loop", "Mars_Xiuxian:3:loop",
			"Mars_Xiuxian1:2", "Mars_Clickhudong:5", "Mars_Bianshen:2");
		Art.Speaker(mars);
		GameObject body = Art.Make("Body", mars.transform);
		Art.Paint(body, new Color(0.8f, 0.3f, 0.1f));
		GameObject shadow = Art.Make("Shadow", new Vector3(0, 0.01f, 0), mars.transform);
		Art.Paint(shadow, new Color(0, 0, 0, 0.5f));
		MarsControl mc = mars.AddComponent<MarsControl>();
		mc.Body = new[] { body };
		mc.Shadow = shadow;
		mc.BianShenFx = Fx("BianShenFx", mars.transform.position, mars.transform, false);
		mc.camerapoint01 = Point("camerapoint01", mars, new Vector3(0.5f, 11.5f, -13.5f), 30);
		mc.camerapoint02 = Point("camerapoint02", mars, new Vector3(0.5f, 8.5f, -13.49f), 30);
		mc.camerapoint03 = Point("camerapoint03", mars, new Vector3(10.5f, 10.61f, -10.11f), 45);
		mc.voice = Art.Voices("voice", mars.transform, "FallDown", "Tornado", "Dianji1", "Dianji2", "Dianji3",
			"Magic", "CarMove", "Find", "FindTrue", "FindFalse", "Happy1", "Happy2", "Happy3");
		Art.Resource("AudioPrefabs/HuoXing/" + GlobalData.instance.cLanguage + "/HuoXing",
			Art.Voices("HuoXing", null, "CarBegin", "Sneeze"));

		// The ground, copied under Tool by MarsControl.
		GameObject ground = Art.Make("ScenePrefab");
		GameObject floor = Art.Make("Floor", new Vector3(11, -0.5f, 0.5f), ground.transform);
		floor.tag = "MarsCarFloor";
		Art.Box(floor, new Vector3(12, 1, 10));
		Art.Paint(floor, new Color(0.7f, 0.35f, 0.2f));
		Art.Make("CarArea", new Vector3(10.5f, 0, 0.5f), ground.transform).transform.localScale = Vector3.one * 5;
		GameObject storm = Art.Make("LJFengArea", new Vector3(-1, -0.05f, 0), ground.transform);
		storm.layer = 8;
		Art.Box(storm, new Vector3(12, 0.1f, 8));
		foreach (float x in new[] { -4f, 4f })
		{
			GameObject wall = Art.Make(x < 0 ? "WallLeft" : "WallRight", new Vector3(x, 1, 0), ground.transform);
			wall.tag = "left1";
			wall.layer = 12;
			Art.Box(wall, new Vector3(0.2f, 2.2f, 8));
		}
		Vector3[] dust = { new Vector3(1.8f, 0.2f, -1.2f), new Vector3(2.4f, 0.2f, -0.7f), new Vector3(2.2f, 0.2f, -1.8f), new Vector3(2.9f, 0.2f, -1.3f) };
		for (int i = 0; i < dust.Length; i++)
		{
			GameObject d = Art.Make("Dust" + (i + 1), dust[i], ground.transform);
			d.tag = "MarsDust";
			Art.Ball(d, 0.2f);
			Art.Paint(d, new Color(0.9f, 0.6f, 0.4f));
			// It lies on the ground until the tornado's area lifts it, and slows down by drag.
			d.AddComponent<Rigidbody>().drag = 2;
			d.AddComponent<ConstantForce>();
		}
		Art.Box(Art.Make("DustCollider", new Vector3(2.3f, -0.25f, -1.3f), ground.transform), new Vector3(2.5f, 0.5f, 2));
		mc.ScenePrefab = Art.Prefab(ground);

		mc.CarPrefab = Art.Prefab(Rover());
		GameObject stone = Art.Make("Stone", new Vector3(0, 0.4f, 0));
		Art.Paint(stone, new Color(0.5f, 0.4f, 0.35f));
		mc.StonePrefab = Art.Prefab(stone);
		GameObject yanhua = Art.Make("yanhua", new Vector3(10.5f, 0, 0.5f));
		Fx("yanhua1", new Vector3(9.5f, 0, 1), yanhua.transform, true);
		Fx("yanhua2", new Vector3(11.5f, 0, 1), yanhua.transform, true);
		mc.yanhua = yanhua;

		// The tornado: five dust clouds, the whirl effect (which steps it) and the area that pulls the dust.
		GameObject ljf = Art.Make("LongJuanFeng", new Vector3(0, 0, -1));
		GameObject[] huichen = new GameObject[5];
		for (int i = 0; i < 5; i++)
		{
			huichen[i] = Art.Make("HuiChen" + (i + 1), new Vector3(0, 0.3f + 0.7f * i, -1), ljf.transform);
			Art.Paint(huichen[i], new Color(0.8f, 0.5f, 0.3f, 0.5f));
			huichen[i].SetActive(false);
		}
		ljf.AddComponent<LongJuanFengControl>().HuiChen = huichen;
		// On Ignore Raycast, so the trigger in front of Mars does not take the taps meant for Mars.
		GameObject area = Art.Make("Area", new Vector3(0, 2, -1), ljf.transform);
		area.layer = 2;
		Art.Box(area, new Vector3(1.5f, 4, 1.5f), true);
		area.AddComponent<Area>();
		GameObject xuanfeng = Fx("XuanFeng", ljf.transform.position, ljf.transform, false);
		GameObject feng = Fx("Feng", new Vector3(-2, 3, -2), null, false);
		xuanfeng.AddComponent<TuoWeiControl>().Feng = feng;
		Art.Place<FXManager>(Art.Make("FXManager"), f => { f.XuanFeng = xuanfeng; f.Feng = feng; });

		GameObject qiqi = Art.Make("QiQi", new Vector3(-5.3f, 0.6f, -1));
		GameObject miao = Art.Make("MiaoMiao", new Vector3(-5.9f, 0.4f, -0.3f));
		Art.Paint(qiqi, Color.white);
		Art.Paint(miao, Color.white);
		Art.Place<QiMiaoControl>(Art.Make("QiMiao"), q => { q.QIQI = qiqi.transform; q.MIAOMIAO = miao.transform; q.Tools = new GameObject[0]; });

		// The interface: the wanted jewel's picture drops in from the top, the dig bar, the end button.
		GameObject face = Ui("MarsFace", cam, new Vector3(-4.5f, 7, 2));
		face.AddComponent<UISprite>();
		Art.Place<TweenPosition>(face, t => { t.from = new Vector3(-4.5f, 7, 2); t.to = new Vector3(-4.5f, 3.5f, 2); t.duration = 0.5f; });
		face.AddComponent<FaceSprite>();
		GameObject slider = Ui("MarsSlider", cam, new Vector3(0, -4.2f, 2));
		slider.AddComponent<UISlider>();
		slider.AddComponent<MarsJewelSlider>();
		GameObject end = Ui("EndButton", cam, new Vector3(5.8f, 4.2f, 1));
		Art.Box(end, new Vector3(1, 1, 0.2f));
		end.AddComponent<UISprite>().spriteName = "end";
		end.AddComponent<EndGameCrol>();
	}

	/// <summary>The rover: the root (collider, scripts, jewels, LookAtPos) stays; the car drives with its wheels, neck, head and light.</summary>
	static GameObject Rover()
	{
		Vector3 at = new Vector3(6, 0, -1.5f);
		GameObject car = Art.Make("MarsCar", at);
		Art.Box(car, new Vector3(1.4f, 1.2f, 1.6f)).center = new Vector3(0, 0.6f, 0);
		MarsCarCrol crol = car.AddComponent<MarsCarCrol>();
		car.AddComponent<TipofScale>();
		crol.mCar = Art.Make("Car", car.transform).transform;
		Art.Paint(crol.mCar.gameObject, Color.white);
		for (int i = 0; i < 4; i++)
			Art.Place<CarWheel>(Art.Make("Wheel" + (i + 1), at + new Vector3(i < 2 ? -0.55f : 0.55f, 0.2f, i % 2 == 0 ? -0.5f : 0.5f), crol.mCar), w => w.r = new Vector3(12, 0, 0));
		crol.mNeck = Art.Make("Neck", at + new Vector3(0, 0.4f, 0), crol.mCar).transform;
		crol.mHead = Art.Make("Head", at + new Vector3(0, 0.7f, 0), crol.mNeck).transform;
		Art.Paint(crol.mHead.gameObject, Color.white);
		crol.mLight = Art.Make("Light", crol.mHead);
		crol.mLight.SetActive(false);
		// Just ahead of the car, so it stands still until a tap moves the target.
		crol.LookAtPos = Art.Make("LookAtPos", at + new Vector3(0, 0, 0.3f), car.transform).transform;
		crol.Jewel = new Transform[4];
		for (int i = 0; i < 4; i++)
		{
			GameObject j = Art.Make("Jewel" + (i + 1), at + new Vector3(-1.2f, 0.1f, 1.5f + 0.6f * i), car.transform);
			j.transform.localScale = Vector3.one * 2;
			Art.Paint(j, new Color(0.2f * i, 0.8f, 1 - 0.2f * i));
			Art.Place<JewelCrol>(j, c => { c.mMarsCarCrol = crol; c.Head = crol.mHead.gameObject; });
			j.SetActive(false);
			crol.Jewel[i] = j.transform;
		}
		return car;
	}

	static Transform Point(string name, GameObject mars, Vector3 at, float pitch)
	{
		Transform t = Art.Make(name, at, mars.transform).transform;
		t.eulerAngles = new Vector3(pitch, 0, 0);
		return t;
	}

	/// <summary>A particle effect aimed at the sky, so its particles reach no collider.</summary>
	static GameObject Fx(string name, Vector3 at, Transform parent, bool on)
	{
		GameObject go = Art.Make(name, at, parent);
		go.transform.eulerAngles = new Vector3(-90, 0, 0);
		Art.Particles(go);
		go.SetActive(on);
		return go;
	}

	static GameObject Ui(string name, Transform cam, Vector3 local)
	{
		GameObject go = Art.Make(name, cam);
		go.transform.localPosition = local;
		return go;
	}
}

// The HaiWang scene, built by the host with placeholder art: the wardrobe on the left (doors hinged
// at its outer edges, three clothes on a rail, the upper-door sensor at its right opening), Neptune
// on the right, and the camera that comes in to camerapoint02, 4 units before the clothes' plane, and
// nearer the wardrobe to PointOfCamera while it is open, Neptune still on the screen.
using UnityEngine;

public static class HaiWang
{
	public static void Build()
	{
		Art.Stage(new Vector3(1, 1, -10), Vector3.zero);

		// 衣柜：音效、“点我”缩放提示、两扇门、三件衣服、上门检测板
		GameObject yigui = Art.Make("YiGui", new Vector3(-3, 0, 0));
		Art.Speaker(yigui, Art.Sound("yigui"));
		Art.Place<TipofScale>(yigui, t => t.start = true);
		Door("Ldoor", yigui, -2);
		Door("Rdoor", yigui, 2);
		GameObject[] clothes = new GameObject[3];
		for (int i = 0; i < 3; i++)
		{
			GameObject cloth = clothes[i] = Art.Make("Cloth" + (i + 1), new Vector3(-4.2f + 1.2f * i, 1, 0), yigui.transform);
			cloth.tag = "CZ";
			Art.Box(cloth, new Vector3(1, 1.6f, 0.1f));
			Art.Place<Rigidbody>(cloth, r => { r.useGravity = false; r.isKinematic = true; });
			Art.Place<HaiWangCloth>(cloth, c => c.ClothID = i);
		}
		Transform point = Art.Make("PointOfCamera", new Vector3(-1, 0, -4), yigui.transform).transform;
		Art.Place<YiGuiControl>(yigui, y => { y.Clothes = clothes; y.PointOfCamera = point; });
		GameObject sensor = Art.Make("qiaojijianceban", new Vector3(-0.6f, 1.25f, 0), yigui.transform);
		Art.Box(sensor, new Vector3(0.6f, 3.5f, 1), true);
		sensor.AddComponent<qiaojijianceban>();

		// 海王星：身上的三件衣服（下标为 ClothID）、语音、镜头点
		GameObject hai = Art.Make("HaiWang", new Vector3(3.5f, -0.5f, 0));
		Art.Box(hai, new Vector3(2.5f, 5, 2));
		Art.Clips(hai, "Hai_Daiji:2:loop", "Hai_Yigui:2:loop", "Hai_Chuanyifu:2");
		GameObject[] worn = new GameObject[3];
		for (int i = 0; i < 3; i++) worn[i] = Art.Make("HaiWangCloth" + (i + 1), hai.transform);
		Transform camerapoint = Art.Make("camerapoint02", new Vector3(0, 0, -4)).transform;
		GameObject voice = Art.Voices("HaiWangVoice", hai.transform, "Close");
		Art.Place<HaiWangControl>(hai, h => { h.camerapoint02 = camerapoint; h.Cloth = worn; h.voice = voice; });
	}

	// 门轴在门的外缘（物体原点），碰撞盒向柜内伸出，略超过门轴
	static void Door(string name, GameObject yigui, float hinge)
	{
		GameObject door = Art.Make(name, yigui.transform.position + new Vector3(hinge, 0, -0.3f), yigui.transform);
		Art.Box(door, new Vector3(2.2f, 6, 0.1f)).center = new Vector3(-hinge / 2, 0, 0);
	}
}

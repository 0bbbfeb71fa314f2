// The HaiWang job: the wardrobe's doors, the clothes dragged onto Neptune, the upper-door sensor.
using System;
using UnityEngine;
using Xunit;

public class HaiWangTests
{
	static YiGuiControl YiGui { get { return YiGuiControl.instance; } }
	/// <summary>
	/// Which of Neptune's three cloths are active, in Cloth order. OnRail gives the same for the
	/// wardrobe's copies: a worn cloth is hidden on the rail.
	/// </summary>
	static bool[] Worn() { return Array.ConvertAll(HaiWangControl.instance.Cloth, c => c.activeSelf); }
	static bool[] OnRail() { return Array.ConvertAll(YiGui.Clothes, c => c.activeSelf); }

	static void CameraAt(Transform point)
	{
		Assert.True(Vector3.Distance(point.position, Camera.main.transform.position) < 0.1f);
	}

	static void DoorsAt(float left, float right)
	{
		// Local y angles in degrees, to 0.01: both 0 when shut, 150 and 210 when open.
		Assert.Equal(left, YiGui.LDoor.transform.localEulerAngles.y, 0.01f);
		Assert.Equal(right, YiGui.RDoor.transform.localEulerAngles.y, 0.01f);
	}

	[Fact]
	public void ClothesAreTriedOnAndAllPutBackWhenTheWardrobeCloses()
	{
		Run.Scene("HaiWang");
		// A tap before the 6 s wait is ignored: the doors stay shut and the wardrobe animation
		// never plays.
		Game.Tap("Ldoor");
		Assert.False(YiGui.isOpen);
		DoorsAt(0, 0);
		Assert.False(Run.Said("Hai_Yigui"));
		Game.Wait(6);
		Game.Tap("Ldoor");
		Assert.True(YiGui.isOpen);
		DoorsAt(150, 210);
		Assert.True(Run.Said("anim HaiWang: Hai_Yigui"));
		Game.Wait(6);
		CameraAt(YiGui.PointOfCamera);
		Assert.False(qiaojijianceban.instance.Isqiaoji);

		int n = Player.Lines.Count;
		Game.Drag("Cloth2", "HaiWang");
		Assert.True(Run.Said("event 拟人海王星-绿外套", n) && Run.Said("sound YiGui: yigui", n));
		Assert.True(Run.Said("anim HaiWang: Hai_Chuanyifu", n));
		Assert.Equal(new[] { false, true, false }, Worn());
		Assert.Equal(new[] { true, false, true }, OnRail());
		Assert.True(qiaojijianceban.instance.Isqiaoji);

		Vector3 hanger = YiGui.Clothes[0].transform.position;
		n = Player.Lines.Count;
		// Cloth1 dropped away from Neptune still prints its event, but the rail cloth leaves its
		// hanger and is back within 1 s, with Neptune's clothes unchanged.
		Game.Drag("Cloth1", new Vector3(1.5f, 3.5f, 0));
		Assert.True(Run.Said("event 拟人海王星-棕外套", n));
		Assert.NotEqual(hanger, YiGui.Clothes[0].transform.position);
		Game.Wait(1);
		Assert.Equal(hanger, YiGui.Clothes[0].transform.position);
		Assert.Equal(new[] { false, true, false }, Worn());

		n = Player.Lines.Count;
		// Closing by the right door undresses Neptune and hangs every cloth back.
		Game.Tap("Rdoor");
		Game.Wait(0.1f);
		Assert.False(YiGui.isOpen);
		DoorsAt(0, 0);
		Assert.True(Run.Said("sound Close: Close", n) && Run.Said("anim HaiWang: Hai_Daiji", n));
		Assert.Equal(new[] { false, false, false }, Worn());
		Assert.Equal(new[] { true, true, true }, OnRail());
		Game.Wait(6);
		CameraAt(HaiWangControl.instance.camerapoint02);
		Assert.False(Run.Said("exception"));
	}

	[Fact]
	public void NeptuneWearsOnlyTheLastClothDroppedOnIt()
	{
		Run.Scene("HaiWang");
		Game.Wait(6);
		Game.Tap("Ldoor");
		Game.Drag("Cloth2", "HaiWang");
		int n = Player.Lines.Count;
		Game.Drag("Cloth3", "HaiWang");
		Assert.True(Run.Said("event 拟人海王星-红外套", n));
		Assert.Equal(new[] { false, false, true }, Worn());
		Assert.Equal(new[] { true, true, false }, OnRail());
		// currenclothID is zero-based: 2 is Cloth3, the only worn entry.
		Assert.Equal(2, YiGui.currenclothID);
	}

	[Fact]
	public void SensorLatchesOnTheFirstCzColliderAndStays()
	{
		Run.Scene("HaiWang");
		GameObject sensor = GameObject.Find("qiaojijianceban");
		GameObject probe = Art.Make("probe", new Vector3(0, -20, 0));
		Art.Box(probe, Vector3.one);
		// In Unity, trigger messages need a Rigidbody on one of the two colliders, and kinematic
		// keeps gravity from moving the probe.
		probe.AddComponent<Rigidbody>().isKinematic = true;
		Vector3 inside = sensor.transform.position, outside = probe.transform.position;

		probe.transform.position = inside;
		Game.Wait(0.1f);
		// An untagged collider inside the sensor doesn't latch it.
		Assert.False(sensor.GetComponent<qiaojijianceban>().Isqiaoji);

		probe.transform.position = outside;
		probe.tag = "CZ";
		Game.Wait(0.1f);
		probe.transform.position = inside;
		Game.Wait(0.1f);
		probe.transform.position = outside;
		Game.Wait(0.1f);
		// After one CZ entry, leaving again keeps Isqiaoji true.
		Assert.True(sensor.GetComponent<qiaojijianceban>().Isqiaoji);
	}
}

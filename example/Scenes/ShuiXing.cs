// The ShuiXing scene, built by the host with placeholder art: the balance bucket's mass plane with two
// planet mass items standing above it, and the operation tip beside them.
using UnityEngine;

public static class ShuiXing
{
	public static void Build()
	{
		Art.Stage(new Vector3(0, 0, -10), Vector3.zero);

		// 操作提示
		GameObject tip = Art.Make("OperationTip", new Vector3(4.5f, 3, 0));
		Art.Box(tip, new Vector3(1.5f, 1.5f, 0.2f));
		tip.AddComponent<TipClick>();

		// 质量板与其上方的星球质量块
		GameObject plane = Art.Make("MassPlane", new Vector3(0, -3, 0));
		Art.Box(plane, new Vector3(8, 0.5f, 2));
		plane.AddComponent<MassPlane>();
		for (int i = 0; i < 2; i++)
		{
			GameObject item = Art.Make("MassItem" + (i + 1), new Vector3(-2 + 4 * i, 1 + i, 0));
			Art.Ball(item, 0.6f);
			item.AddComponent<Rigidbody>();
			item.AddComponent<PlanetMassItem>();
		}
	}
}

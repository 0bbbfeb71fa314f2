// The first scene, as the game's missing menu leaves it: the GlobalData object, kept across loads,
// with its loading screen prefab (a Loading component and its bar).
using UnityEngine;

public static class Start
{
	public static void Build()
	{
		GameObject loading = Art.Make("Loading");
		GameObject bar = Art.Make("bar", loading.transform);
		loading.AddComponent<Loading>().bar = bar.AddComponent<UISlider>();
		Art.Prefab(loading);

		GlobalData data = Art.Make("GlobalData").AddComponent<GlobalData>();
		data.loadingPrefab = loading;
	}
}

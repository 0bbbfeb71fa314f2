// Stand-in for the maker's SDK (not its code): analytics events are printed and kept in the run's
// lines, the ad view shows nothing, the device language comes from LANG, and sound clips are
// placeholders named by their path.
// Unity's old Mono compiler found a namespace nested in one a file imports (EarthControl names
// BabyModule.BabySound under `using Talmenix;`); this alias gives today's compiler the same reach.
global using BabyModule = Talmenix.BabyModule;
using System;
using UnityEngine;

public enum ADPosition { TOP_CENTER }

public static class BabySystem
{
	public static void EventCount(string name) { Player.Print("event " + name); }

	public static void ShowAdView(ADPosition position, bool show) { Player.Print("ad view shown (empty)"); }

	public static void HideAdView() { Player.Print("ad view hidden"); }

	/// <summary>fr_FR.UTF-8 gives "fr"; zh_TW and zh_HK give "zht"; unset, C or POSIX give "en".</summary>
	public static string GetLanguage()
	{
		string lang = Environment.GetEnvironmentVariable("LANG");
		if (string.IsNullOrEmpty(lang) || lang == "C" || lang.StartsWith("C.") || lang == "POSIX") return "en";
		string code = lang.Split('.', '@')[0].ToLowerInvariant();
		if (code == "zh_tw" || code == "zh_hk") return "zht";
		return code.Split('_')[0];
	}
}

namespace Talmenix.BabyModule
{
	public static class BabySound
	{
		public static AudioClip LoadClip(string path) { return AudioClip.Create(path, 2000, 1, 1000, false); }
	}
}

namespace Talmenix.displayManager { }

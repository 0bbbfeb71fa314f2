// The start and loading job: GlobalData's seven counters and the loading screen.
using System.IO;
using UnityEngine;
using Xunit;

/// <summary>
/// Boots the start scene over a private save folder and checks what GlobalData makes of it: the
/// db.txt counter file, the language read from LANG, and the loading screen that leads on into a
/// named scene. Each test goes through Boot, which writes or deletes db.txt before loading, so the
/// test decides the file's state going in.
/// </summary>
public class StartTests
{
	static string Db { get { return Path.Combine(Player.DataPath, "db.txt"); } }

	static void Boot(string[] lines)
	{
		Player.Quiet = true;
		Player.Reset();
		Player.DataPath = Path.Combine(Path.GetTempPath(), "planets-start-tests");
		Directory.CreateDirectory(Player.DataPath);
		// A null list deletes db.txt, which tests the path where the counters must be created from
		// scratch.
		if (lines == null) File.Delete(Db); else File.WriteAllLines(Db, lines);
		Player.Load(Start.Build);
	}

	[Fact]
	public void CountersAreCreatedKeptAndRebuilt()
	{
		Boot(null);
		Assert.Equal(new[] { "0", "0", "0", "0", "0", "0", "0" }, File.ReadAllLines(Db));
		Assert.Equal(7, GlobalData.instance.RewardGood.Count);

		string[] kept = { "1", "2", "3", "4", "5", "6", "7" };
		Boot(kept);
		Assert.Equal(kept, File.ReadAllLines(Db));
		Assert.Equal("3", GlobalData.instance.RewardGood[2]);

		// A file with two lines instead of seven is thrown away and rewritten as seven zeros.
		Boot(new[] { "5", "5" });
		Assert.Equal(new[] { "0", "0", "0", "0", "0", "0", "0" }, File.ReadAllLines(Db));
	}

	[Fact]
	public void LanguageIsUpperCasedWithTraditionalChineseFoldedIntoZh()
	{
		// LANG is process-wide, so its old value is saved here and put back in finally, where
		// later tests still see it.
		string lang = System.Environment.GetEnvironmentVariable("LANG");
		try
		{
			System.Environment.SetEnvironmentVariable("LANG", "zh_TW.UTF-8");
			Boot(null);
			Assert.Equal("ZH", GlobalData.instance.cLanguage);
			System.Environment.SetEnvironmentVariable("LANG", "fr_FR.UTF-8");
			Boot(null);
			Assert.Equal("FR", GlobalData.instance.cLanguage);
		}
		finally { System.Environment.SetEnvironmentVariable("LANG", lang); }
	}

	[Fact]
	public void LoadingScreenLeadsIntoTheNamedScene()
	{
		Boot(null);
		Player.Scenes["ShuiXing"] = ShuiXing.Build;
		GlobalData.instance.LoadingScene = "ShuiXing";
		GlobalData.instance.AddLoading();
		UISlider bar = GlobalData.instance.loadingObj.GetComponent<Loading>().bar;
		float last = -1;
		for (int i = 0; i < 3; i++)
		{
			Player.Frame();
			Assert.True(bar.value > last);
			last = bar.value;
		}
		// After the bar has grown on three frames, this tenth of a second lets loading finish and
		// ShuiXing replace the start scene.
		Player.Run(0.1f);
		Assert.True(Run.Said("scene ShuiXing"));
		// The loading object is gone once the scene has changed, but the GlobalData object carries
		// over into ShuiXing.
		Assert.True(GlobalData.instance.loadingObj == null);
		Assert.NotNull(GameObject.Find("GlobalData"));
	}
}

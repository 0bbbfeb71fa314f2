// Test helpers: every test plays a scene the way the start does, quietly, with its own save folder.
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public static class Run
{
	/// <summary>Starts a planet scene through GlobalData and its loading screen.</summary>
	public static void Scene(string name)
	{
		Player.Quiet = true;
		Player.DataPath = Path.Combine(Path.GetTempPath(), "planets-tests");
		Game.Begin(name);
	}

	/// <summary>The lines printed since the given count that contain the text.</summary>
	public static string[] Lines(string text, int since = 0)
	{
		return Player.Lines.Skip(since).Where(l => l.Contains(text)).ToArray();
	}

	public static bool Said(string text, int since = 0) { return Lines(text, since).Length > 0; }
}

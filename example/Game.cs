// Starts the game the way its menu would: the first scene, then the chosen planet's scene through
// GlobalData's loading screen; then plays steps as touches.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using UnityEngine;

public static class Game
{
	/// <summary>Each planet scene that has a builder, with its place from the Sun.</summary>
	public static readonly Dictionary<string, KeyValuePair<int, Action>> Planets = new Dictionary<string, KeyValuePair<int, Action>>();

	static void Planet(string name, int index, Action build)
	{
		Planets[name] = new KeyValuePair<int, Action>(index, build);
	}

	static Game()
	{
		Planet("ShuiXing", 0, ShuiXing.Build);
		Planet("JinXing", 1, JinXing.Build);
		Planet("DiQiu", 2, DiQiu.Build);
		Planet("HuoXing", 3, HuoXing.Build);
		Planet("TuXing", 5, TuXing.Build);
		Planet("HaiWang", 7, HaiWang.Build);
	}

	/// <summary>
	/// Order matters here: Reset runs before the scene builders are registered, and LoadingScene
	/// and CurPlanetIndex are set before AddLoading. The loop then steps at most 600 frames,
	/// stopping as soon as GlobalData's loadingObj is null.
	/// </summary>
	public static void Begin(string scene)
	{
		CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		Player.Reset();
		foreach (KeyValuePair<string, KeyValuePair<int, Action>> p in Planets) Player.Scenes[p.Key] = p.Value.Value;
		Player.Load(Start.Build);
		GlobalData.instance.LoadingScene = scene;
		GlobalData.instance.CurPlanetIndex = Planets[scene].Key;
		GlobalData.instance.AddLoading();
		for (int i = 0; i < 600 && GlobalData.instance.loadingObj != null; i++) Player.Frame();
	}

	/// <summary>
	/// GameObject.Find only sees active objects; the "(Clone)" retry catches copies made by
	/// Instantiate, which adds that suffix to the name.
	/// </summary>
	static GameObject Find(string name)
	{
		GameObject go = GameObject.Find(name) ?? GameObject.Find(name + "(Clone)");
		if (go == null) throw new ArgumentException("no active object named " + name);
		return go;
	}

	// A child touches the screen only: a point off it is refused.
	static Vector2 Screen(Vector3 world, string what)
	{
		// The bounds test is inclusive, so a point exactly on the edge passes. Returning the
		// Vector3 as a Vector2 drops its depth.
		Vector3 at = Camera.main.WorldToScreenPoint(world);
		if (at.x < 0 || at.x > UnityEngine.Screen.width || at.y < 0 || at.y > UnityEngine.Screen.height)
			throw new ArgumentException((what ?? "the point " + world) + " is off the screen");
		return at;
	}

	static void Touch(Vector2 at, TouchPhase phase)
	{
		// Each call replaces the whole touch list with one touch and steps exactly one frame, so
		// every phase gets a frame of its own.
		Player.Touches = new[] { new Touch { position = at, phase = phase } };
		Player.Frame();
	}

	public static void Wait(float seconds) { Player.Run(seconds); }

	public static void TapAt(Vector3 world, string what = null)
	{
		Vector2 at = Screen(world, what);
		Touch(at, TouchPhase.Began);
		Touch(at, TouchPhase.Ended);
		// The touch list is cleared so that later frames, such as those of a wait, see no finger.
		Player.Touches = new Touch[0];
	}

	public static void Tap(string name) { TapAt(Find(name).transform.position, name); }

	public static void Hold(string name, float seconds)
	{
		Vector2 at = Screen(Find(name).transform.position, name);
		Touch(at, TouchPhase.Began);
		// There is one Stationary frame per 1/60 second after the first. For 2 seconds, i runs
		// from 1 to 119, giving 119 Stationary frames and 121 frames in all with Began and Ended.
		for (int i = 1; i < seconds * 60; i++) Touch(at, TouchPhase.Stationary);
		Touch(at, TouchPhase.Ended);
		Player.Touches = new Touch[0];
	}

	/// <summary>A touch that begins on the object, moves for half a second to the target and ends there.</summary>
	public static void Drag(string name, Vector3 target, string what = null)
	{
		Vector2 from = Screen(Find(name).transform.position, name), to = Screen(target, what);
		Touch(from, TouchPhase.Began);
		// The finger moves 1/30 of the way each frame, so the last Moved frame lands exactly on
		// the target. For example, from x 100 to 400 the frames step through 110, 120, up to 400.
		for (int i = 1; i <= 30; i++) Touch(from + (to - from) * (i / 30f), TouchPhase.Moved);
		Touch(to, TouchPhase.Ended);
		Player.Touches = new Touch[0];
	}

	public static void Drag(string name, string target) { Drag(name, Find(target).transform.position, target); }

	public static void Show(string name)
	{
		GameObject go = Find(name);
		Player.Print(string.Format("show {0}: active {1}, position {2}", go.name, go.activeInHierarchy, go.transform.position));
		foreach (MonoBehaviour b in go.GetComponentsInChildren<MonoBehaviour>())
		{
			// GetComponentsInChildren also returns the children's scripts; only the object's own
			// are printed, and only public fields declared on each script's own type.
			if (b.gameObject != go) continue;
			foreach (FieldInfo f in b.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly))
				Player.Print(string.Format("  {0}.{1} = {2}", b.GetType().Name, f.Name, Value(f.GetValue(b))));
		}
	}

	static string Value(object v)
	{
		if (v is Array)
		{
			List<string> items = new List<string>();
			foreach (object o in (Array)v) items.Add(Value(o));
			return "[" + string.Join(", ", items) + "]";
		}
		// A destroyed Unity object compares equal to null through Unity's overloaded ==, so it
		// prints as "null" rather than by its name.
		return v == null || v is UnityEngine.Object && (UnityEngine.Object)v == null ? "null" : v.ToString();
	}

	/// <summary>Plays the steps of a command line; returns false on a step it cannot read.</summary>
	public static bool Play(string[] args, int from)
	{
		for (int i = from; i < args.Length; i++)
		{
			string step = args[i];
			// The echo shows the step with its arguments. Math.Min keeps the echo inside args when
			// a step comes last without them.
			Player.Print("> " + string.Join(" ", args, i, Math.Min(Arity(args, i) + 1, args.Length - i)));
			switch (step)
			{
				case "wait": Wait(Number(args[++i])); break;
				case "tap": Tap(args[++i]); break;
				case "tapat": TapAt(new Vector3(Number(args[++i]), Number(args[++i]), Number(args[++i]))); break;
				case "hold": Hold(args[++i], Number(args[++i])); break;
				case "drag":
					string name = args[++i];
					// A number after the name means the target is a point given as X Y Z; anything
					// else is taken as an object's name.
					if (IsNumber(args[i + 1]))
						Drag(name, new Vector3(Number(args[++i]), Number(args[++i]), Number(args[++i])));
					else Drag(name, args[++i]);
					break;
				case "show": Show(args[++i]); break;
				default:
					Console.Error.WriteLine("unknown step: " + step);
					// Steps before the unknown one have already been played.
					return false;
			}
		}
		return true;
	}

	static float Number(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

	static bool IsNumber(string s)
	{
		float x;
		return float.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out x);
	}

	static int Arity(string[] args, int i)
	{
		switch (args[i])
		{
			case "tapat": return 3;
			case "hold": return 2;
			// args[i + 2] is the token after the drag's name. "drag Pipe 1 2 3" gives 4, while
			// "drag Pipe Earth" gives 2, matching the choice Play makes.
			case "drag": return i + 2 < args.Length && IsNumber(args[i + 2]) ? 4 : 2;
			// wait, tap, show and unknown steps all echo one following token.
			default: return 1;
		}
	}
}

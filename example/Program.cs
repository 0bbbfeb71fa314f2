// dotnet run --project example -- SCENE [STEP...]
// Steps: wait S | tap NAME | tapat X Y Z | hold NAME S | drag NAME TARGET (a name or X Y Z) | show NAME
using System;
using UnityEngine;

public static class Program
{
	public static int Main(string[] args)
	{
		if (args.Length == 0 || !Game.Planets.ContainsKey(args[0]))
		{
			Console.Error.WriteLine((args.Length == 0 ? "no scene given" : "no scene builder for '" + args[0] + "'")
				+ "; scenes: " + string.Join(", ", Game.Planets.Keys));
			return 2;
		}
		Game.Begin(args[0]);
		try { return Game.Play(args, 1) ? 0 : 2; }
		catch (ArgumentException e) { Console.Error.WriteLine(e.Message); return 2; }
	}
}

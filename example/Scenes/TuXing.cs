// The TuXing scene, built by the host with placeholder art.
using UnityEngine;

public static class TuXing
{
	public static void Build()
	{
	}
}

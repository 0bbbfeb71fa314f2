// The ShuiXing scene, built by the host with placeholder art.
using UnityEngine;

public static class ShuiXing
{
	public static void Build()
	{
	}
}

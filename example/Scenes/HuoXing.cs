// The HuoXing scene, built by the host with placeholder art.
using UnityEngine;

public static class HuoXing
{
	public static void Build()
	{
	}
}

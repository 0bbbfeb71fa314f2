// The JinXing scene, built by the host with placeholder art.
using UnityEngine;

public static class JinXing
{
	public static void Build()
	{
	}
}

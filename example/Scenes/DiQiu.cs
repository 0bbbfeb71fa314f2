// The DiQiu scene, built by the host with placeholder art.
using UnityEngine;

public static class DiQiu
{
	public static void Build()
	{
	}
}

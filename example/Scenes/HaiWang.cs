// The HaiWang scene, built by the host with placeholder art.
using UnityEngine;

public static class HaiWang
{
	public static void Build()
	{
	}
}

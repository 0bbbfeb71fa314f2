// Stand-in for the scene-transition package (not its code): IsLoading is true only while one of
// its transitions runs, and nothing in this game starts one.
using UnityEngine;

public class SMTransition : MonoBehaviour
{
	public static bool IsLoading { get; private set; }
}

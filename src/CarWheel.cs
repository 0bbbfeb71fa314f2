/*
 * Spins each wheel by r every frame while the shared static flag is set.
 */
using UnityEngine;

public class CarWheel : MonoBehaviour {

	public Vector3 r;
	static bool isStart = false;
	void Start () {
		
	}
	

	public static void SetStart(bool b) {
		isStart = b;
	}
	
	

	void Update () {
		if(isStart) {
			transform.Rotate(r);
		}
	}
}

// Stand-in for the iTween package (not its code): MoveUpdate, written from its one caller, eases
// the object toward the point by the share of time that one frame is of the given time.
using UnityEngine;

public class iTween : MonoBehaviour
{
	public static void MoveUpdate(GameObject target, Vector3 position, float time)
	{
		target.transform.position = Vector3.Lerp(target.transform.position, position, Time.deltaTime / time);
	}
}

/*
 * Every frame it places the object below initposition by depth·|sin(time·speed)|, so it bobs up to
 * depth; once restarts the cycle from initposition.
 */
using UnityEngine;

/// <summary>
/// 手指提示：从 initposition 起做点击动作，once 时从头开始
/// </summary>
public class Tipoffinger : MonoBehaviour
{
	public Vector3 initposition;
	public bool once;
	public float speed = 3f;
	public float depth = 0.3f;

	float time;

	void Update()
	{
		if (once)
		{
			once = false;
			time = 0;
		}
		time += Time.deltaTime;
		transform.position = initposition + Vector3.down * depth * Mathf.Abs(Mathf.Sin(time * speed));
	}
}

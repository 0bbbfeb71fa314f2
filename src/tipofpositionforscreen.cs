/*
 * When start is set, it moves localPosition away from its current point by distance over time
 * seconds at a steady pace (1.5 units per second with the defaults), then destroys its parent, or
 * itself if it has none.
 */
using UnityEngine;

/// <summary>
/// 滑动提示：start 后手指在屏幕上滑过 distance，做完后提示消失
/// </summary>
public class tipofpositionforscreen : MonoBehaviour
{
	public bool start;
	public Vector3 distance = new Vector3(3, 0, 0);
	public float time = 2f;

	Vector3 OriginPos;
	float t;
	bool isMove;

	void Update()
	{
		if (start)
		{
			start = false;
			isMove = true;
			t = 0;
			OriginPos = transform.localPosition;
		}
		if (isMove)
		{
			t += Time.deltaTime;
			transform.localPosition = OriginPos + distance * Mathf.Clamp01(t / time);
			if (t >= time)
			{
				isMove = false;
				Destroy(transform.parent != null ? transform.parent.gameObject : gameObject);
			}
		}
	}
}

/*
 * The scale pulses as OriginScale × (1 + range·|sin(time·speed)|), so with the defaults it swings
 * between 1× and 1.1×. Each frame the flags are handled in the order once, then end, then start.
 */
using UnityEngine;

/// <summary>
/// “点我”提示：start 后物体缩放跳动，end 后停下并恢复原大小；
/// end 之后再设 start 无效，直到 once 重新打开提示
/// </summary>
public class TipofScale : MonoBehaviour
{
	public bool start;
	public bool end;
	public bool once;
	public float speed = 4f;
	public float range = 0.1f;

	Vector3 OriginScale;
	bool isEnd;
	float time;

	void Start()
	{
		OriginScale = transform.localScale;
	}

	void Update()
	{
		if (once)
		{
			once = false;
			isEnd = false;
		}
		if (end)
		{
			end = false;
			start = false;
			isEnd = true;
			time = 0;
			transform.localScale = OriginScale;
		}
		if (start && !isEnd)
		{
			time += Time.deltaTime;
			transform.localScale = OriginScale * (1 + range * Mathf.Abs(Mathf.Sin(time * speed)));
		}
	}
}

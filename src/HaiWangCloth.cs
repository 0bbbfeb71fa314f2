/*
 * A wardrobe cloth that remembers its rack spot in local space and, while isReturn is set, eases
 * back there each frame, snapping exactly home and clearing the flag once it is within 0.05.
 */
using UnityEngine;

/// <summary>
/// 衣柜上的衣服：isReturn 时回到衣架，回到后 isReturn 变回 false 才能再拿起
/// </summary>
public class HaiWangCloth : MonoBehaviour
{
	public int ClothID;
	public bool isReturn;
	public float speed = 10f;

	/// <summary>
	/// 衣架上的位置，相对衣柜（衣柜缩放提示时衣服跟着衣柜动）
	/// </summary>
	Vector3 OriginPos;

	void Awake()
	{
		OriginPos = transform.localPosition;
	}

	void Update()
	{
		if (isReturn)
		{
			// The Lerp factor speed × deltaTime closes that fraction of the remaining gap each
			// frame (10 × 0.02 s = 20%), so the approach slows near the end and needs the snap
			// below to finish.
			transform.localPosition = Vector3.Lerp(transform.localPosition, OriginPos, speed * Time.deltaTime);
			if (Vector3.Distance(transform.localPosition, OriginPos) < 0.05f)
			{
				transform.localPosition = OriginPos;
				isReturn = false;
			}
		}
	}

	/// <summary>
	/// 在衣柜上显示或隐藏；隐藏时挂回衣架
	/// </summary>
	public void SetActive(bool b)
	{
		if (!b)
		{
			transform.localPosition = OriginPos;
		}
		gameObject.SetActive(b);
	}
}

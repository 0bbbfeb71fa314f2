using UnityEngine;

/// <summary>
/// 衣柜上的衣服：isReturn 时回到衣架，回到后 isReturn 变回 false 才能再拿起
/// </summary>
public class HaiWangCloth : MonoBehaviour
{
	public int ClothID;
	public bool isReturn;
	public float speed = 10f;

	Vector3 OriginPos;

	void Awake()
	{
		OriginPos = transform.position;
	}

	void Update()
	{
		if (isReturn)
		{
			transform.position = Vector3.Lerp(transform.position, OriginPos, speed * Time.deltaTime);
			if (Vector3.Distance(transform.position, OriginPos) < 0.05f)
			{
				transform.position = OriginPos;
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
			transform.position = OriginPos;
		}
		gameObject.SetActive(b);
	}
}

using UnityEngine;

/// <summary>
/// 场景特效的开关
/// </summary>
public class FXManager : MonoBehaviour
{
	public static FXManager instance;
	/// <summary>
	/// 水枪喷出的水
	/// </summary>
	public GameObject WaterGun;
	/// <summary>
	/// 龙卷风
	/// </summary>
	public GameObject XuanFeng;
	/// <summary>
	/// 风
	/// </summary>
	public GameObject Feng;

	void Awake()
	{
		instance = this;
	}

	public void SetActive(FXTYPE type, bool b)
	{
		switch (type)
		{
			case FXTYPE.WATERGUN:
				WaterGun.SetActive(b);
				break;
			case FXTYPE.XUANFENG:
				XuanFeng.SetActive(b);
				break;
			case FXTYPE.FENG:
				Feng.SetActive(b);
				break;
		}
	}
}

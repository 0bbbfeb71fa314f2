using UnityEngine;

/// <summary>
/// 琪琪和猫猫：两个伙伴和他们的道具
/// </summary>
public class QiMiaoControl : MonoBehaviour
{
	public static QiMiaoControl instance;
	/// <summary>
	/// 琪琪和猫猫（身上有各自的 Animation）
	/// </summary>
	public Transform QIQI;
	public Transform MIAOMIAO;
	/// <summary>
	/// 猫猫的魔法杖
	/// </summary>
	public GameObject MiaoFaZhang;
	/// <summary>
	/// 琪琪的道具，下标为 TOOL（WATERGUN 为水枪 shuiqiang）
	/// </summary>
	public GameObject[] Tools;

	void Awake()
	{
		instance = this;
	}

	public void SetActive(TOOL tool, bool b)
	{
		Tools[(int)tool].SetActive(b);
	}
}

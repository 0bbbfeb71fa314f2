/*
 * Consumes its start and end flags in Update; if both are set in the same frame, end wins because
 * it runs second. The arrows begin hidden.
 */
using UnityEngine;

/// <summary>
/// 瞄准箭头提示：start 显示，end 隐藏
/// </summary>
public class Tipofarrows : MonoBehaviour
{
	public bool start;
	public bool end;
	public GameObject[] arrows;

	void Start()
	{
		Show(false);
	}

	void Update()
	{
		if (start)
		{
			start = false;
			Show(true);
		}
		if (end)
		{
			end = false;
			Show(false);
		}
	}

	void Show(bool b)
	{
		for (int i = 0; i < arrows.Length; i++)
		{
			arrows[i].SetActive(b);
		}
	}
}

/*
 * A singleton button that stores instance and then deactivates itself in Awake, so it stays hidden
 * until ShowEngBtn is called; a click calls the end method of both the Mars car game and the
 * tornado game.
 */
using UnityEngine;

/// <summary>
/// 结束按钮：点击时结束正在进行的小游戏（探测器或龙卷风，各自只在自己的状态下生效）
/// </summary>
public class EndGameCrol : MonoBehaviour
{
	public static EndGameCrol instance;

	void Awake()
	{
		instance = this;
		HideEngBtn();
	}

	public void ShowEngBtn()
	{
		gameObject.SetActive(true);
	}

	public void HideEngBtn()
	{
		gameObject.SetActive(false);
	}

	void OnMouseDown()
	{
		MarsCarCrol.instance.EndCarGame();
		LongJuanFengControl.instance.EndLJF();
	}
}

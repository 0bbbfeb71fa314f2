/*
 * Only while star is set, and only on hitting TuXingControl's TopSelf, it marks this ball's
 * starshow slot (found by its index in Tops) and destroys the ball.
 */
using UnityEngine;

/// <summary>
/// 土星的颜色球：star 之后被陀螺撞到就点亮自己颜色的星星并消失
/// </summary>
public class TopControl : MonoBehaviour
{
	public bool star;

	void OnCollisionEnter(Collision collision)
	{
		if (!star || collision.gameObject != TuXingControl.instance.TopSelf)
		{
			return;
		}
		int index = System.Array.IndexOf(TuXingControl.instance.Tops, gameObject);
		if (index >= 0)
		{
			TuXingControl.instance.starshow[index] = true;
		}
		star = false;
		Destroy(gameObject);
	}
}

// Stand-in for the NGUI interface package (not its code): the sprite, slider and position tween
// the game's scripts use, written from their callers.
using UnityEngine;

public class UISprite : MonoBehaviour
{
	public string spriteName;
	public float alpha = 1;
}

public class UISlider : MonoBehaviour
{
	float v;
	/// <summary>Kept within 0..1.</summary>
	public float value { get { return v; } set { v = Mathf.Clamp01(value); } }
}

/// <summary>Moves localPosition between from and to over duration seconds, forward or back.</summary>
public class TweenPosition : MonoBehaviour
{
	public Vector3 from, to;
	public float duration = 1;
	float factor;
	int direction;

	public void PlayForward() { direction = 1; }
	public void PlayReverse() { direction = -1; }

	void Update()
	{
		if (direction == 0) return;
		factor = Mathf.Clamp01(factor + direction * Time.deltaTime / duration);
		transform.localPosition = Vector3.Lerp(from, to, factor);
		if (factor == 0 || factor == 1) direction = 0;
	}
}

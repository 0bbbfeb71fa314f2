/*
 * While isshakeCamera is set, each frame offsets the object by a random amount up to range in x
 * and y around the position taken on the shake's first frame; after shakeTime seconds it restores
 * that position and clears the flag.
 */
using UnityEngine;

/// <summary>
/// 镜头抖动：isshakeCamera 设为 true 后在原地抖动 shakeTime 秒，回到原处后自己变回 false
/// </summary>
public class ShakeCamera : MonoBehaviour
{
	public static ShakeCamera instance;
	public bool isshakeCamera;
	public float shakeTime = 0.5f;
	public float range = 0.1f;

	Vector3 OriginPos;
	bool isShake;
	float time;

	void Awake()
	{
		instance = this;
	}

	void Update()
	{
		if (!isshakeCamera)
		{
			return;
		}
		if (!isShake)
		{
			isShake = true;
			time = 0;
			OriginPos = transform.position;
		}
		time += Time.deltaTime;
		transform.position = OriginPos + new Vector3(Random.Range(-range, range), Random.Range(-range, range), 0);
		if (time >= shakeTime)
		{
			transform.position = OriginPos;
			isShake = false;
			isshakeCamera = false;
		}
	}
}

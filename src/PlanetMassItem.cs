using UnityEngine;

/// <summary>
/// 水星平衡桶上的星球质量块
/// </summary>
public class PlanetMassItem : MonoBehaviour
{
	/// <summary>
	/// 开始时的位置
	/// </summary>
	public Vector3 OriginPosition;

	void Awake()
	{
		OriginPosition = transform.position;
	}

	public void MoveTo(Vector3 position)
	{
		transform.position = position;
	}
}

/*
 * Drives the Neptune character: it crossfades animations named through StringUseObj, shows at most
 * one worn cloth, and moves the main camera with a coroutine. CameraTarget is the shared token:
 * each MoveTopos loop runs only while its point is still the target, so choosing a new point stops
 * the old move. Update follows the wardrobe's camera point, and SetState(DAIJI) returns the camera
 * to camerapoint02 and clears canmoveto03 until it arrives.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// 拟人海王星：待机、看衣柜、穿衣服
/// </summary>
public class HaiWangControl : MonoBehaviour
{
	public static HaiWangControl instance;
	/// <summary>
	/// 镜头到达 camerapoint02 之后才能打开衣柜
	/// </summary>
	public bool canmoveto03;
	public Transform camerapoint02;
	/// <summary>
	/// 身上的衣服，下标为 ClothID
	/// </summary>
	public GameObject[] Cloth;
	public GameObject voice;

	StringUseObj AnimStr;
	/// <summary>
	/// 镜头正在去的点；换了点，去旧点的移动就停下
	/// </summary>
	Transform CameraTarget;

	void Awake()
	{
		instance = this;
	}

	void Start()
	{
		// Read in Start, after every Awake in the scene has run, so StringUseObj has set its
		// instance and loaded its table.
		AnimStr = StringUseObj.instance;
		ShowCloth(-1);
		SetState(HAIWANG_STATE.DAIJI);
		// Unparented so the voice object no longer follows this character's transform.
		voice.transform.parent = null;
	}

	void Update()
	{
		// 衣柜打开时镜头移到衣柜前，关上后 DAIJI 再带回 camerapoint02
		if (YiGuiControl.instance.isMoveCamera && CameraTarget != YiGuiControl.instance.PointOfCamera)
		{
			CameraTarget = YiGuiControl.instance.PointOfCamera;
			StartCoroutine(MoveTopos(CameraTarget));
		}
	}

	public void SetState(HAIWANG_STATE state)
	{
		switch (state)
		{
			case HAIWANG_STATE.DAIJI:
				canmoveto03 = false;
				CameraTarget = camerapoint02;
				StartCoroutine(MoveTopos(camerapoint02));
				GetComponent<Animation>().CrossFade(AnimStr.ValueForKey("Hai_Daiji"));
				break;
			case HAIWANG_STATE.YIGUI:
				GetComponent<Animation>().CrossFade(AnimStr.ValueForKey("Hai_Yigui"));
				break;
			case HAIWANG_STATE.CHUANYIFU:
				GetComponent<Animation>().CrossFade(AnimStr.ValueForKey("Hai_Chuanyifu"));
				break;
		}
	}

	/// <summary>
	/// 只显示第 id 件衣服，-1 为都不穿
	/// </summary>
	public void ShowCloth(int id)
	{
		for (int i = 0; i < Cloth.Length; i++)
		{
			Cloth[i].SetActive(i == id);
		}
	}

	IEnumerator MoveTopos(Transform tra)
	{
		float i = 0;
		while (tra == CameraTarget)
		{
			Vector3 sourcePos = Camera.main.transform.position;
			Vector3 sourceRo = Camera.main.transform.eulerAngles;
			Vector3 destPos = tra.position;
			Vector3 destRo = tra.eulerAngles;
			// Both ends are re-read every frame, so the camera closes a growing share of what
			// remains; i reaches 1 after five seconds, and Lerp then lands exactly on the point.
			Camera.main.transform.position = Vector3.Lerp(sourcePos, destPos, Mathf.SmoothStep(0.0F, 1.0F, i));
			Camera.main.transform.eulerAngles = Vector3.Lerp(sourceRo, destRo, Mathf.SmoothStep(0.0F, 1.0F, i));
			i += Time.deltaTime / 5;
			// The check uses the position from before this frame's step; on arrival canmoveto03 is
			// set and the coroutine ends.
			if (Vector3.Distance(sourcePos, destPos) < 0.1f && Vector3.Distance(sourceRo, destRo) < 0.1f)
			{
				canmoveto03 = true;
				break;
			}
			yield return 0;
		}
	}

	public IEnumerator LoadVoice(string name, float sec)
	{
		yield return new WaitForSeconds(sec);
		// After the delay, the named child clip plays only if it is not already playing, so
		// repeated calls don't restart it.
		if (!voice.transform.FindChild(name).GetComponent<AudioSource>().isPlaying)
		{
			voice.transform.FindChild(name).GetComponent<AudioSource>().Play();
		}
	}
}

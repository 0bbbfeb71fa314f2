/*
 * Once isMove is set, draws this jewel toward Head while shrinking it. On arrival it reports
 * Success or Fail to MarsCarCrol, depending on whether it is the gold jewel.
 */
using UnityEngine;

public class JewelCrol : MonoBehaviour {
	
	public MarsCarCrol mMarsCarCrol;
	public GameObject Head;
	public bool isMove = false;
	// Use this for initialization
	void Start () {
	
	}
	// Update is called once per frame
	void Update () {
		if(isMove)
		{	
			MoveTo(gameObject.transform,Head.transform.position,0.5f);
			gameObject.transform.localScale -= Vector3.one*Time.deltaTime*0.50f;
			if(Mathf.Abs(Vector3.Distance(gameObject.transform.position,Head.transform.position))<0.2f) {
				if(gameObject.transform == mMarsCarCrol.GoldJewel)  {
					mMarsCarCrol.Success();
				}
				else {
					mMarsCarCrol.Fail();

				}	
				isMove = false;
			}
		}
	}

	void MoveTo(Transform obj,Vector3 target,float v) {
		// Lerp by v*deltaTime covers a fixed share of the remaining gap each frame, so the jewel
		// slows as it nears Head.
		obj.position = Vector3.Lerp(obj.position,target,v*Time.deltaTime);
	}
}

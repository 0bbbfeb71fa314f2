using UnityEngine;
using System.Collections;

public class FaceSprite : MonoBehaviour {
	
	private UISprite sprite;
	private TweenPosition tPos;

	public MarsCarCrol Mars;
	// Use this for initialization
	void Start () {
		sprite = gameObject.GetComponent<UISprite>();
		tPos = gameObject.GetComponent<TweenPosition>();
	}
	
	/// <summary>
	/// Id 0 shows "happy" and hides after 3 s. Id 1 shows "nohappy" with no timer. Other ids do
	/// nothing. Both ids, like SetJewel, cancel an earlier hide with StopAllCoroutines.
	/// </summary>
	public void SetFace(int id)
	{
		if(id == 0)
		{
			tPos.PlayForward();
			gameObject.SetActive(true);
			gameObject.GetComponent<UISprite>().spriteName = "happy";
			StopAllCoroutines();
			StartCoroutine(Hide(3.0f));
		}
		else if(id == 1)
		{
			tPos.PlayForward();
			gameObject.SetActive(true);
			StopAllCoroutines();
			gameObject.GetComponent<UISprite>().spriteName = "nohappy";			
		}
	}

	public void SetJewel(float id){		
		
		tPos.PlayForward();
		gameObject.SetActive(true);
		StopAllCoroutines();
		// The name is built from the float, e.g. 2 gives "Jewel2".
		gameObject.GetComponent<UISprite>().spriteName = "Jewel"+ id;
	}


	IEnumerator Hide(float time)
	{
		yield return new WaitForSeconds(time);
		tPos.PlayReverse();
	}
	void Update () {
	
	}
}

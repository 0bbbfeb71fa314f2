using UnityEngine;
using System.Collections;

/// <summary>
/// Each time this object is enabled, advances the whirlwind one stage every half second,
/// HuiChen.Length − 1 times; from CLEAR with five entries, that reaches DIRTY4.
/// </summary>
public class TuoWeiControl : MonoBehaviour {

	public GameObject Feng;
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	IEnumerator SetLJFeng(){
		for(int i = 0 ; i  < LongJuanFengControl.instance.HuiChen.Length - 1 ; i ++){
			yield return new WaitForSeconds(0.5f);
			LongJuanFengControl.instance.SetMode(LongJuanFengControl.instance.mode+1);
		}
	}

	void OnEnable() {
		StartCoroutine(SetLJFeng());
	}
}

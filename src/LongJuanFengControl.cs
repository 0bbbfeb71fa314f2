/*
 * Runs a staged dust whirlwind. SetMode steps mode from CLEAR through DIRTY1 to DIRTY4 and then
 * DIRTY, showing one more HuiChen object at each stage. At DIRTY the player drags the whirlwind
 * over the LJFengArea collider, and Update plays three voices on a timer. After 25 seconds it
 * clears everything, returns the whirlwind to its start position and sets MarsControl to DAIJI.
 * The static instance lets other scripts, such as TuoWeiControl, advance the stages.
 */
using UnityEngine;

public class LongJuanFengControl : MonoBehaviour {


	
	private  const int CLEAR = 0;
	private  const int DIRTY1 = 1; 
	private  const int DIRTY2 = 2; 
	private  const int DIRTY3 = 3; 
	private  const int DIRTY4 = 4; 
	private  const int DIRTY = 5;
	
	

	/// <summary>
	/// There is one dust object per stage. SetMode indexes entries 0 to 4, so at least five are
	/// needed; HideHuiChen hides every entry.
	/// </summary>
	public  GameObject[] HuiChen; 
	Vector3 OriginPos;

	
	Vector3 PrePosition;
	float time;
	int i;
	bool isUpdateMove;
	bool isTouch;
	bool isMoveTar;
	Vector3 TarPos;

	public int mode;  
	int voicecount = 0;
	public GameObject Obj;



	public static LongJuanFengControl instance;
	void Awake () {

		OriginPos = transform.position;
		PrePosition = transform.position;
		time = 0;
		isUpdateMove =false;
		i = 0;
		mode = CLEAR;
		instance = this;		
	}

	
	// Update is called once per frame
	void Update () {

		if(isUpdateMove)
		{
			UpdateMove(); //龙卷风 的移动方式
		}

		if(mode == DIRTY) {

			// The voices play once each, at 5, 14 and 20 s; voicecount is the index of the next
			// one, and 3 means all three have played. Resetting to 0 while time is under 5 lets
			// the next run play them again.
			if(time <5f &&voicecount == 3) {
				voicecount = 0;
			}
			else if(time>5f && voicecount == 0) {
				StartCoroutine(MarsControl.instance.LoadVoice("Happy1",0.0f));
				voicecount ++;
			}
			else if(time>14f &&voicecount == 1) {
				StartCoroutine(MarsControl.instance.LoadVoice("Happy2",0.0f));
				voicecount++;
			}
			else if(time>20f && voicecount == 2) {
				StartCoroutine(MarsControl.instance.LoadVoice("Happy3",0.0f));
				voicecount ++;
			}
			time += Time.deltaTime;

			// Past 25 s the run ends: CLEAR hides the dust and stops dragging, both wind effects
			// turn off, and the whirlwind goes back to OriginPos.
			if(time > 25f){
				SetMode(CLEAR);
				FXManager.instance.SetActive(FXTYPE.XUANFENG,false);
				FXManager.instance.SetActive(FXTYPE.FENG,false);
				time = 0;
				MarsControl.instance.SetState(MARS_STATE.DAIJI);
				transform.position = OriginPos;
			}
		} else {
			// Outside DIRTY the clock stays at 0, so the 25 s count starts only once the final
			// stage is reached.
			time =0;
		}
		PrePosition = transform.position ;
	}
	void LateUpdate() {
		
	}

	public void SetMode(int state){
		// Out-of-range states are ignored. CLEAR is accepted from any mode, while each DIRTY stage
		// needs the stage just before it, so skipped or repeated calls do nothing.
		if(state > DIRTY) {return;}
		else if(state <CLEAR) {return;}
		switch(state) {
			
		case CLEAR:
			FXManager.instance.SetActive(FXTYPE.XUANFENG,false);
			HideHuiChen();		
			isUpdateMove = false;
			mode = state;
			break;

		case DIRTY1 :
			if(mode == CLEAR) {
				FXManager.instance.SetActive(FXTYPE.XUANFENG,true);
				HuiChen[0].SetActive(true);
				mode = state;
			}
			break;

		case DIRTY2:
			if(mode == DIRTY1) {
				HuiChen[1].SetActive(true);
				mode = state;
			}
			break;
		case DIRTY3 :
			if(mode == DIRTY2) {
				HuiChen[2].SetActive(true);				
				mode = state;
			}
			break;
		case DIRTY4:
			if(mode == DIRTY3) {
				HuiChen[3].SetActive(true);			
				mode = state;
			}
			break;
		case DIRTY:
			if(mode == DIRTY4) {
				HuiChen[4].SetActive(true);			
				mode = state;	
				isUpdateMove = true;
				FXManager.instance.SetActive(FXTYPE.FENG,false);
				FXManager.instance.Feng.transform.position = new Vector3(1000,0,0);
			}
			break;
		default:
			break;
		
		}
	}

	void UpdateMove() {
		if(Input.GetMouseButton(0)) {
			// The mask 1 << 8 limits the ray to layer 8; among its hits, only an object named
			// LJFengArea steers the whirlwind.
			int layerIndex = 1 << 8; 
			Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
			RaycastHit[] hits = Physics.RaycastAll(ray,1000,layerIndex);
			if(hits !=null){
				foreach(RaycastHit hit in hits){
					if(hit.transform.name =="LJFengArea") {			
						Vector3 tempMovePos = DetectWall(transform.position,hit.point);		
						MoveTo(transform,tempMovePos,8f);
					}
				}
			}
		}
	}

	public void HideHuiChen() {
		for(int i = 0 ; i < HuiChen.Length ; i ++){
			HuiChen[i].SetActive(false);
		}
	}

	private void MoveTo(Transform obj,Vector3 target,float v) {
		iTween.MoveUpdate(obj.gameObject,target,1);
	}

	public void EndLJF(){
		if(mode != CLEAR) {
			// This only takes effect from DIRTY4 or DIRTY. With mode DIRTY, time = 25 ends the run
			// on the next Update; in earlier stages, Update's else branch puts time back to 0.
			// voicecount = 3 plays no more voices now and all three again in the next run.
			SetMode(DIRTY);
			time = 25f;
			voicecount = 3;
		}
	}

	private Vector3 tempMovePos;

	/// <summary>
	/// Casts a level ray at the whirlwind's height toward the pointer point, as long as that
	/// distance, against layer 12. Only a hit tagged left1 clamps the target to the hit point,
	/// keeping the pointer's height. Example: whirlwind at (0,1,0), pointer at (4,0,0) and a left1
	/// wall at x = 3 give (3,0,0); with no such hit the result is (4,0,0).
	/// </summary>
	Vector3 DetectWall(Vector3 longJuanFengPos, Vector3 mousePos) {
		float tempY = mousePos.y;	
		Vector3 dir = new Vector3(mousePos.x,longJuanFengPos.y,mousePos.z) - longJuanFengPos;
		Ray ray_wall = new Ray(longJuanFengPos,dir);
		float distance =Vector3.Distance(new Vector3(mousePos.x,longJuanFengPos.y,mousePos.z),longJuanFengPos);
		RaycastHit hit;
		int layer = 1 << 12;
		if(Physics.Raycast(ray_wall,out hit,distance,layer)) {
			
		Debug.DrawLine(ray_wall.origin,hit.point,Color.blue);
			
			if(hit.collider.gameObject.tag == "left1") {
				tempMovePos = new Vector3(hit.point.x,tempY,hit.point.z);
			}
			else {
				tempMovePos = mousePos;
			}
		}
		else { 
				tempMovePos = mousePos;
		}
		
		return tempMovePos;
	}



}

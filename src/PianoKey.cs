/*
 * Makes this object a piano key. A touch whose ray hits an object with this key's name plays its
 * AudioSource, tips the key by 6 degrees and speeds up JinXingControl's dance. Lifting that touch
 * or sliding it off the key restores the key's rotation.
 */
using UnityEngine;
using System.Collections;

public class PianoKey : MonoBehaviour {
	
	
	private AudioSource voice = null;
	private bool isTouch = false;
	private bool isClearing = false;
	Quaternion OriginRot;
	
	int touchID =-1;
	
	float touchTime=0 ;
	
	void Start() {

		voice = gameObject.GetComponent<AudioSource>();
		OriginRot = transform.rotation;
	}
	
	void Update() {
		// After seven counted presses the key ignores touches until clearTheTime resets the count
		// half a second later. Only one reset runs at a time.
		if(touchTime>=7 && !isClearing)
		{
			isClearing = true;
			StartCoroutine(clearTheTime());
		}
		// With no touches at all, any held state is dropped and the key returns to its start
		// rotation.
		if(Input.touchCount == 0){
			isTouch = false;
			touchID = -1;
			transform.rotation = OriginRot;
		}
		if(Input.touchCount > 0&&touchTime<7){
			for(int i = 0; i < Input.touchCount; i++){
				Ray ray = Camera.main.ScreenPointToRay(Input.GetTouch(i).position); 
				RaycastHit hit;
				if(Physics.Raycast(ray,out hit)){

					// Keys are matched by name, so each key needs a distinct name.
					if(hit.transform.name == transform.name) {
						if(Input.GetTouch(i).phase == TouchPhase.Began){


							BabySystem.EventCount("拟人金星-琴键");
							JinXingControl.instance.SpeedUpDance();
							voice.Play();
							transform.Rotate(6,0,0);
							isTouch = true;
							touchID = i;
							touchTime++;
						}
						else if(Input.GetTouch(i).phase ==TouchPhase.Stationary){
							if(!isTouch){
								JinXingControl.instance.SpeedUpDance();
								voice.Play();
								transform.Rotate(6,0,0);
								isTouch = true;
								touchID = i;
							}
						}
						else if(Input.GetTouch(i).phase == TouchPhase.Ended) {
							if(isTouch && i ==touchID){
								transform.Rotate(-6,0,0);
								isTouch = false;
								touchID = -1;
								transform.rotation = OriginRot;
							}
						}
					} else {
						// When the held touch's ray hits another object instead, the key is
						// released.
						if(isTouch && i ==touchID){
							transform.Rotate(-6,0,0);
							isTouch = false;
							touchID =-1;
							transform.rotation =OriginRot;
						}
					}
				}
			}
		}
	}
	IEnumerator clearTheTime()
	{
		transform.rotation = OriginRot;
		yield return new WaitForSeconds(0.5f);
		touchTime=0;
		isClearing = false;
	}
		
	
	
}

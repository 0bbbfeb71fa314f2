/*
 * Swirls MarsDust objects inside this trigger by rewriting their ConstantForce each physics step,
 * and zeroes that force when they leave.
 */
using UnityEngine;

public class Area : MonoBehaviour {
	public float v_up =2.3f;
	public float v_in=8.0f;
	public float v_main=5.0f;
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	
	void OnTriggerStay(Collider collider){
				
		if(collider.transform.tag == "MarsDust") {						
			Vector3 Sarearpos = new Vector3(transform.position.x,collider.transform.position.y,transform.position.z);
			Vector3 Marspos = collider.transform.position;
			Vector3 temp =Marspos-Sarearpos;
			
			// temp is the horizontal offset from the trigger's axis, so its cross product with up
			// is a tangent and the dust circles the axis.
			Vector3 dir =Vector3.Cross(temp,Vector3.up).normalized;
			// Adds lift v_up and an inward pull that grows with distance from the axis.
			dir = dir+Vector3.up*v_up-temp*v_in;
			collider.GetComponent<ConstantForce>().force = dir*v_main;
		}
	}
	
	void OnTriggerExit(Collider collider){
		if(collider.transform.tag == "MarsDust") {
			collider.GetComponent<ConstantForce>().force =Vector3.zero;
		}
	}
}

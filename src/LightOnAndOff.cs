/*
 * On planet index 1, dims ambient light to grey once JinXingControl's light flag is on; on other
 * planets it keeps ambient light white.
 */
using UnityEngine;

public class LightOnAndOff : MonoBehaviour {
	
	public float inten;
	
	void Start () {
	
	}
	
	void Update ()
	{
		if(GlobalData.instance.CurPlanetIndex == 1)
		{
			if(JinXingControl.instance!=null&&JinXingControl.instance.LightONOrOFF)
			{
				RenderSettings.ambientLight=new Color(0.39f,0.39f,0.39f,1.0f);
			}
		}
		else
		{
			RenderSettings.ambientLight=new Color(1.0f,1.0f,1.0f,1.0f);
		}
	}
}

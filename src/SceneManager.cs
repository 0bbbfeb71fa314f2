/*
 * Stages the light show while JinXingControl.LightONOrOFF is on. Each frame the flag is on starts
 * a new set of delayed coroutines: slight appears after SWaiteForSecond, the three big beams and
 * three pairs of small beams switch on at staggered delays, and the colour coroutine advances the
 * beams' colours. LightBeam needs three entries, SmallLightBeam six and LightBeamColor four.
 */
using UnityEngine;
using System.Collections;

public class SceneManager : MonoBehaviour {
	//显示场景灯光
	public GameObject slight;
	public float SWaiteForSecond;	
	public GameObject[] LightBeam;  //顺序为 从大到小
	public Color[] LightBeamColor;	//0为同色，123为3种不同颜色
	public  GameObject[] SmallLightBeam;
	public GameObject[] fx;

	private float delaytime =0.0f;
	private float deltime =0.0f;
	private Color Secolor;
	void Start () {
		slight.active = false;
		delaytime =0.0f;
		deltime =0.0f;
		// Secolor and all three big beams start in colour 1, so the first colour step is taken by
		// the first branch below.
		Secolor =LightBeamColor[1];
		foreach(GameObject go in LightBeam)
		{
			go.SetActive(false);
		}
		foreach(GameObject go in SmallLightBeam)
		{
			go.SetActive(false);
		}
		LightBeam[0].GetComponent<ParticleSystem>().startColor =LightBeamColor[1];
		LightBeam[1].GetComponent<ParticleSystem>().startColor =LightBeamColor[1];
		LightBeam[2].GetComponent<ParticleSystem>().startColor =LightBeamColor[1];
	}
	void Update () {
		if(JinXingControl.instance != null && JinXingControl.instance.LightONOrOFF)
		{
			StartCoroutine(DelaySlight(SWaiteForSecond));
			StartCoroutine(DelayParticle(4.0f,LightBeam[0]));
			StartCoroutine(DelayParticle(5.5f,LightBeam[1]));
			StartCoroutine(DelayParticle(7.0f,LightBeam[2]));
			StartCoroutine(DelayParticle(7.0f,SmallLightBeam[0],SmallLightBeam[3]));
			StartCoroutine(DelayParticle(8.0f,SmallLightBeam[1],SmallLightBeam[4]));
			StartCoroutine(DelayParticle(9.0f,SmallLightBeam[2],SmallLightBeam[5]));
			StartCoroutine(DelayParticle(6.0f));
			foreach(GameObject go in fx)
			{
				go.SetActive(true);
			}
		}
	}
	IEnumerator DelaySlight(float waitforseconds)
	{
		yield return new WaitForSeconds(waitforseconds);
		slight.active = true;
	}
	IEnumerator DelayParticle(float waitforseconds,GameObject par)
	{
		yield return new WaitForSeconds(waitforseconds);
		// The LightUp voice plays only when a beam goes from inactive to active, so later repeats
		// of this coroutine stay silent.
		if(par.activeSelf==false)
		{
			StartCoroutine(JinXingControl.instance.LoadVoice("LightUp",0.0f));	
		}
		par.SetActive(true);
	}
	IEnumerator DelayParticle(float waitforseconds,GameObject par1,GameObject par2)
	{
		yield return new WaitForSeconds(waitforseconds);
		par1.SetActive(true);
		par2.SetActive(true);
	}
	IEnumerator DelayParticle(float waitforseconds)
	{
		yield return new WaitForSeconds(waitforseconds);
		// This coroutine runs its body once per start. Each finished run adds one frame's
		// deltaTime to both timers, so the colours advance only after many runs have added up.
		delaytime+=Time.deltaTime;
		if(delaytime>3f)
		{
			// Cycles Secolor through colours 1, 2 and 3 once more than 3 s have accumulated.
			if(Secolor ==LightBeamColor[1])
			{
				Secolor=LightBeamColor[2];
			}
			else if(Secolor ==LightBeamColor[2])
			{
				Secolor=LightBeamColor[3];
			}
			else if(Secolor ==LightBeamColor[3])
			{
				Secolor=LightBeamColor[1];
			}
			delaytime = 0.0f;
		}
		deltime +=Time.deltaTime;
		// Moves Secolor to the next beam while the other two take colour 0. Starting with all
		// beams in colour 1, successive steps colour beam 1, then 2, then 0, then 1 again.
		if(deltime > 1f)
		{
			if(LightBeam[0].GetComponent<ParticleSystem>().startColor !=LightBeamColor[0])
			{
				LightBeam[0].GetComponent<ParticleSystem>().startColor=LightBeamColor[0];
				LightBeam[1].GetComponent<ParticleSystem>().startColor=Secolor;
				LightBeam[2].GetComponent<ParticleSystem>().startColor=LightBeamColor[0];
			}
			else if(LightBeam[1].GetComponent<ParticleSystem>().startColor !=LightBeamColor[0])
			{
				LightBeam[0].GetComponent<ParticleSystem>().startColor=LightBeamColor[0];
				LightBeam[1].GetComponent<ParticleSystem>().startColor=LightBeamColor[0];
				LightBeam[2].GetComponent<ParticleSystem>().startColor=Secolor;
			}
			else if(LightBeam[2].GetComponent<ParticleSystem>().startColor !=LightBeamColor[0])
			{
				LightBeam[0].GetComponent<ParticleSystem>().startColor=Secolor;
				LightBeam[1].GetComponent<ParticleSystem>().startColor=LightBeamColor[0];
				LightBeam[2].GetComponent<ParticleSystem>().startColor=LightBeamColor[0];
			}
			deltime =0;

		}
	}
	
}

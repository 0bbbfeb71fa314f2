/*
 * Runs a touch-driven scene around an animated earth and the character in QiQi. The earth falls in
 * and dries out, the character waters it back with a water gun, and the earth then idles while the
 * player plants flowers. Update drives two state machines each frame, one on mode (EARTH_STATE)
 * and one on QiQimode (QIQI_STATE ints), and LateUpdate adds transitions that fire when clips end.
 * SetState and SetQiQiState switch clips and their side effects. OnParticleCollision counts water
 * hits and ends the watering stage. Awake builds the scene objects that Start reads, and Start
 * needs QiMiaoControl.instance and StringUseObj.instance to exist already.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using Talmenix;
using Talmenix.displayManager;

/// <summary>
/// Earth animation states. SetState maps each one to a clip and its side effects, and Update and
/// LateUpdate move between them.
/// </summary>
public enum EARTH_STATE
{
    FALLDOWN,
    FALLDOWN0,
    DAIJI,
    HUDONG,
    QIQIHUDONG1,
    QIQIHUDONG2,
    RUN,
    GANGENG,
    XIUXIAN,
    ZHONGHUA
}


/// <summary>
/// Lives on the earth object itself. GetComponent&lt;Animation&gt;, GetComponent&lt;AudioSource&gt;
/// and isTouched(this.transform) all use this object.
/// </summary>
public class EarthControl : MonoBehaviour {
	public  const int DAIJI = 0;
	public  const int FLY = 1;
	public  const int FIREGUN = 2;
	public  const int HAPPY = 3;
	public  const int FLYGOBACK = 4;
	/// <summary>
	/// Set in Awake so other scripts can call SetState, SetQiQiState or LoadVoice without holding a
	/// reference.
	/// </summary>
	public  static EarthControl instance;
	public  Transform camerapoint01;
	public  Transform camerapoint02;

	/// <summary>
	/// Current earth state. Only SetState writes it, and the first switch in Update reads it.
	/// </summary>
	private EARTH_STATE mode;
	/// <summary>
	/// Maps logical keys such as "Earth_Daiji" to clip names through ValueForKey. Every clip lookup
	/// in this class goes through it.
	/// </summary>
	private StringUseObj AnimStr;
    public GameObject waterPipePrefab;
    public GameObject ScenePrefab;
    private GameObject waterPipe;
    private TipofScale Script;
    private Transform QiQi = null;
    /// <summary>
    /// QiQi's position at Start. FLYGOBACK flies the character back here and snaps it into place.
    /// </summary>
    private	Vector3 OldQiQiPosition;
	public 	GameObject PenShui=null;
	private	Vector3 hitpoint;
	private	Quaternion rot;
	/// <summary>
	/// Overlay materials whose alpha goes from 0 to 1 as the earth dries and back toward 0 as it is
	/// watered.
	/// </summary>
	public 	Material[] EarthGanku;
	private Quaternion oldRotate;
	public	 Transform PointofQiQi;

	/// <summary>
	/// Earth clips are weighed against 90% of their length, not their end; see
	/// AnimationStillPlaying.
	/// </summary>
	private int presentState;
	/// <summary>
	/// Index into Flowers for the next planted flower. It cycles 0, 1, 2.
	/// </summary>
	private int flowerIndex=0;
	/// <summary>
	/// Counts the flowers planted since the last idle reset. Planting stops once it passes 200, and
	/// the 30-second idle reset sets it back to 0.
	/// </summary>
	public	int f=0;
	/// <summary>
	/// Seconds since the last single-finger touch in the DAIJI state. After 30 the planted flowers
	/// are cleared and the scene goes back to drying.
	/// </summary>
	private float delaytime=0;
	/// <summary>
	/// Idle timer for the random idle clip in DAIJI. It is checked and reset every 5 seconds.
	/// </summary>
	private float deltime=0;
	/// <summary>
	/// Timer for the HAPPY state. The exit check runs once every 5 seconds.
	/// </summary>
	private	float	playtime	=	0;
    /// <summary>
    /// Set to false when a tap lands within 0.2 units of an existing flower, which blocks planting
    /// there.
    /// </summary>
    private bool flower_distance=true;
	/// <summary>
	/// Cached colour copies of the floor, tree and mountain materials. Only their alpha is changed,
	/// and the whole colour is written back to the renderer each time.
	/// </summary>
	private Color E_tree;
	private Color E_plane;
	private Color E_mountain;
	/// <summary>
	/// Tap debounce flag. It is cleared on a tap and restored 0.1 s later by TimeClickLimit. Flower
	/// planting and gun aiming share it.
	/// </summary>
	private Vector2 oldTouchPos;
	/// <summary>
	/// Tap debounce flag. It is cleared on a tap and restored 0.1 s later by TimeClickLimit. Flower
	/// planting and gun aiming share it.
	/// </summary>
	private	bool	isClick	=	true;
	private bool	issecond	=	false;
	/// <summary>
	/// Lake position at Start. The lake sinks toward y = -0.5 while the earth dries and is lerped
	/// or snapped back here on watering.
	/// </summary>
	private	Vector3	lakeposition;
	/// <summary>
	/// Holds QIQI_STATE int constants, not the EarthControl constants above. Only SetQiQiState
	/// writes it.
	/// </summary>
	private	int QiQimode	=	QIQI_STATE.DAIJI;
	/// <summary>
	/// Number of OnParticleCollision calls since the last reset. Past 150 the arrow hint ends, and
	/// past 350 the earth counts as fully watered.
	/// </summary>
	private int ParticleHit	=	0;
	/// <summary>
	/// Counts passes of the QIQIHUDONG2 clip beyond 90%. At 2 the earth returns to DAIJI.
	/// </summary>
	private	int num	=	0;

	private	GameObject NormallEarth;
	private	Transform EarthPlane;
	private	Transform Tree;
	private	Transform Lake;
	private	Transform Mountain;
	private	Transform Leaf;
    public GameObject GuangxiaoPrefab;
    private GameObject Guangxiao;
    public GameObject Shadow;
    public GameObject[] Flowers;
    public GameObject Shuibo;
    public GameObject ParticeHan;
    public GameObject FingerPrefab;
    private GameObject Finger;
    private Tipoffinger tfinger;
    private Tipofarrows scripofarrow;
	public	GameObject voice;
	public	GameObject sound;
	/// <summary>
	/// Stops the "Hi" sound and click clip from restarting on each tap while the click clip is
	/// running.
	/// </summary>
	bool isHI	=	false;

	private	float x=0.0f;
	private	float y=0.0f;

	private	GameObject	FingerGes;

	/// <summary>
	/// World position of the water pipe right after Awake creates it. SetQiQiState(FIREGUN) and
	/// every particle hit put the pipe back here.
	/// </summary>
	private	Vector3	shuiqiangPos;
	public	GameObject wallPrefab;
	private	GameObject wall;
	/// <summary>
	/// When false, WaterGunDown does not move the pipe. FLY clears it each frame, and QIQIHUDONG1
	/// sets it again once the pipe is active.
	/// </summary>
	private	bool isGunMove	=	true;
	Vector3 targetDir;

	/// <summary>
	/// The object named "Box". Taps on the floor closer than 1.4 units to it plant nothing.
	/// </summary>
	GameObject	_tree;

	private void Awake(){

		// Stores "niren" under the "Scene" key before anything else runs.
		PlayerPrefs.SetString ("Scene","niren");

		
		BabySystem.EventCount ("进入拟人地球");

		instance = this;

		BabySystem.HideAdView();

		// The scene prefab must contain children named exactly as below; FindChild returns null
		// for any that are missing.
		NormallEarth = Instantiate(ScenePrefab);
		EarthPlane   =  NormallEarth.transform.FindChild("Earth_floor");
		Tree         =  NormallEarth.transform.FindChild("bole");
		Lake         =  NormallEarth.transform.FindChild("water");
		Mountain	 =  NormallEarth.transform.FindChild("rock");
		Leaf		 =	NormallEarth.transform.FindChild("leaf");
		
		// The audio prefab path includes GlobalData.instance.cLanguage, so a folder must exist for
		// each language in use.
		sound = (GameObject)Instantiate (Resources.Load ("AudioPrefabs/DiQiu/" + GlobalData.instance.cLanguage+"/DiQiu"));
		
		
		// Replaces the clips on three children of the sound prefab. LoadSounds later copies these
		// clips onto this object's own AudioSource.
		sound.transform.FindChild("Flower").GetComponent<AudioSource> ().clip =BabyModule.BabySound.LoadClip("DiQiu/Flower");
		sound.transform.FindChild("Thirst").GetComponent<AudioSource> ().clip =BabyModule.BabySound.LoadClip("DiQiu/Thirst");
		sound.transform.FindChild("Hi").GetComponent<AudioSource> ().clip =BabyModule.BabySound.LoadClip("DiQiu/Hi");
		waterPipe = Instantiate(waterPipePrefab);
        Script = (TipofScale)waterPipe.transform.GetComponent("TipofScale");
		wall	=	Instantiate(wallPrefab);

        // SetParent through transform.parent keeps the world position, so shuiqiangPos still
        // records where the prefab spawned.
        waterPipe.transform.parent = GameObject.Find ("Tool").transform;
		shuiqiangPos = waterPipe.transform.position;
        NormallEarth.transform.parent = GameObject.Find("Tool").transform;
        Finger = Instantiate(FingerPrefab);
        tfinger = Finger.GetComponent<Tipoffinger>();
        Finger.transform.parent = GameObject.Find("Tool").transform;
        // Records the finger's position after reparenting, as its resting spot for Tipoffinger.
        tfinger.initposition = Finger.transform.position;
		Finger.SetActive(false);
		scripofarrow = (Tipofarrows)GameObject.Find("arrows").GetComponent("Tipofarrows");
        Guangxiao = Instantiate(GuangxiaoPrefab);
		Guangxiao.transform.parent=GameObject.Find("Tool").transform;
        Guangxiao.SetActive(false);
		// Looked up by name in the scene rather than inside the scene prefab.
		_tree	= GameObject.Find("Box");
	}


	void OnEnable(){
		
	}

	void Disable(){

	}

	// Use this for initialization
	void Start () {
		QiQimode = QIQI_STATE.DAIJI;
		QiQi = QiMiaoControl.instance.QIQI;
		// Read here rather than in Awake because QiMiaoControl.instance must already be set up.
		OldQiQiPosition = QiQi.position;
		AnimStr = StringUseObj.instance;
		// Renderer.material gives this renderer its own material instance, so the alpha changes
		// below touch only these objects.
		E_plane=EarthPlane.GetComponent<Renderer>().material.color;
		E_tree = Tree.GetComponent<Renderer>().material.color;
		E_mountain = Mountain.GetComponent<Renderer>().material.color;
		lakeposition = Lake.position;
        num = 0;
        flowerIndex = 0;
        f = 0;
        delaytime = 0;
        playtime = 0;
        flower_distance = true;
		// The overlay starts fully transparent; QIQIHUDONG1 fades it in.
		for(int i=0;i<EarthGanku.Length;i++){
			EarthGanku[i].color=new Color(EarthGanku[i].color.r,EarthGanku[i].color.g,EarthGanku[i].color.b,0);
		}

		// Starts the intro chain: FALLDOWN, then FALLDOWN0, then QIQIHUDONG1, each step taken in
		// Update once the clip passes 90%.
		SetState (EARTH_STATE.FALLDOWN);
		// Holds the leaf clip at its last frame. A negative speed later plays it backward and a
		// positive speed plays it forward again.
		Leaf.GetComponent<Animation> ()["leaf"].normalizedTime = 1;
		Leaf.GetComponent<Animation> ()["leaf"].speed = 0;
        FXManager.instance.SetActive(FXTYPE.WATERGUN, false);
        // Detaches the voice object from its parent; the object itself is left in place.
        voice.transform.parent = null;
	}

	/// <summary>
	/// Switches QiQi's clip and facing and runs each state's side effects. Values with no case
	/// change nothing.
	/// </summary>
	public void SetQiQiState(int state){
		switch(state){
		case QIQI_STATE.DAIJI:
            QiQi.GetComponent<Animation>().CrossFade(AnimStr.ValueForKey("QQ_Daiji"));
		    QiQi.rotation = Quaternion.Euler(0, -90, 0);
            QiQimode = QIQI_STATE.DAIJI;
			break;
		case QIQI_STATE.FLY:
			QiQimode = QIQI_STATE.FLY;
			QiQi.GetComponent<Animation>().CrossFade(AnimStr.ValueForKey("QQ_Piaofu"));
			break;

		case QIQI_STATE.FIREGUN:
            // Entering FIREGUN starts the water voice, shows the arrows and equips the water gun
            // tool on QiQi. It also hides the floating pipe and puts it back at its spawn point.
            StartCoroutine(LoadVoice("Water", 0f));
            scripofarrow.start = true;
            QiQimode = QIQI_STATE.FIREGUN;
			QiMiaoControl.instance.SetActive(TOOL.WATERGUN,true);
			QiQi.GetComponent<Animation>().CrossFade(AnimStr.ValueForKey("QQ_Jiaoshui"));
			BabySystem.EventCount("拟人地球-水枪");

            waterPipe.active = false;
            waterPipe.transform.position = shuiqiangPos;
			break;

		case QIQI_STATE.HAPPY:

            // Leaving the water stage stops the water voice, removes the tool and its effect, and
            // turns QiQi around to -180 degrees.
            StopVoice("Water");
            StartCoroutine(LoadVoice("WakeUp", 0f));
			scripofarrow.end = true;
			QiQimode = QIQI_STATE.HAPPY;
			QiMiaoControl.instance.SetActive(TOOL.WATERGUN,false);
			FXManager.instance.SetActive(FXTYPE.WATERGUN,false);
			QiQi.rotation = Quaternion.Euler(0, -180, 0);
			QiQi.GetComponent<Animation>().CrossFade(AnimStr.ValueForKey("QQ_Huanghu"));
			break;

		case QIQI_STATE.FLYGOBACK:
			QiQimode = QIQI_STATE.FLYGOBACK;
			QiQi.rotation = Quaternion.Euler(0, 90, 0);
			QiQi.GetComponent<Animation>().CrossFade(AnimStr.ValueForKey("QQ_Piaofu"));
			break;
		}

	}

	/// <summary>
	/// Switches the earth's clip and sets mode. Update then watches the clip to decide the next
	/// state.
	/// </summary>
	public	void	SetState    (EARTH_STATE state){
		switch(state){
		case EARTH_STATE.FALLDOWN:
			ParticeHan.SetActive (false);
			GetComponent<Animation>().CrossFade(AnimStr.ValueForKey("Earth_Diaoxia"));
			mode = EARTH_STATE.FALLDOWN;
			break;
		case EARTH_STATE.FALLDOWN0:
			StartCoroutine(LoadVoice("FallDown",0.5f));
			GetComponent<Animation>().CrossFade(AnimStr.ValueForKey("Earth_Diaoxia1"));
			mode = EARTH_STATE.FALLDOWN0;
			break;
		case EARTH_STATE.DAIJI:
            Shadow.SetActive(true);
			ParticeHan.SetActive (false);
			GetComponent<Animation>().CrossFade(AnimStr.ValueForKey("Earth_Daiji"));
			mode = EARTH_STATE.DAIJI;
			break;
		case EARTH_STATE.HUDONG:
			StartCoroutine(LoadSounds("Hi",0.2f));
			ParticeHan.SetActive (false);
			GetComponent<Animation>().CrossFade(AnimStr.ValueForKey("Earth_ClickHudong"));
			mode = EARTH_STATE.HUDONG;
			break;
		case EARTH_STATE.QIQIHUDONG1:
			// Shows the top ad and schedules two voices 2 s apart while the earth dries.
			// QIQIHUDONG2 hides the ad again.
			BabySystem.ShowAdView (ADPosition.TOP_CENTER, true);
			StartCoroutine(LoadVoice("Dieaway",0.5f));
			StartCoroutine(LoadVoice("DieawayEnd",2.5f));

			ParticeHan.SetActive (true);
			GetComponent<Animation>().CrossFade(AnimStr.ValueForKey("Earth_QQ_Hudong1"));
			mode = EARTH_STATE.QIQIHUDONG1;
			break;
		case EARTH_STATE.QIQIHUDONG2:
			BabySystem.HideAdView();
			StartCoroutine(LoadVoice("Happy",0));
			ParticeHan.SetActive (false);
			GetComponent<Animation>().CrossFade(AnimStr.ValueForKey("Earth_QQ_Hudong2"));
			mode = EARTH_STATE.QIQIHUDONG2;
			break;
		case EARTH_STATE.RUN:
			ParticeHan.SetActive (false);
			GetComponent<Animation>().CrossFade(AnimStr.ValueForKey("Earth_Run"));
			mode = EARTH_STATE.RUN;
			break;
		case EARTH_STATE.XIUXIAN:
			ParticeHan.SetActive (false);
			GetComponent<Animation>().CrossFade(AnimStr.ValueForKey("Earth_Xiuxian"));
			mode = EARTH_STATE.XIUXIAN;
			break;
		case EARTH_STATE.ZHONGHUA:
			ParticeHan.SetActive (false);
			GetComponent<Animation>().CrossFade(AnimStr.ValueForKey("Earth_Zhonghua"));
			mode = EARTH_STATE.ZHONGHUA;
			break;
		}
	}


	// Update is called once per frame
	void Update () {
		// First state machine, keyed on the earth's mode. The second switch, on QiQimode, runs
		// after it in the same frame.
		switch(mode){
		case EARTH_STATE.FALLDOWN:
			if(!AnimationStillPlaying(AnimStr.ValueForKey("Earth_Diaoxia"))){
				SetState(EARTH_STATE.FALLDOWN0);
			}
			break;
		case EARTH_STATE.FALLDOWN0:
			if(!AnimationStillPlaying(AnimStr.ValueForKey("Earth_Diaoxia1"))){
				SetState(EARTH_STATE.QIQIHUDONG1);
			}
			break;
		case EARTH_STATE.DAIJI:
			// isTouched is true only on the frame a new single tap lands on the earth. Both checks
			// below therefore run only on tap frames, so isHI is cleared by a later tap once the
			// click clip has passed 90%.
			if(isTouched(this.transform)){
				if(isHI	==	false){
                    StartCoroutine(LoadSounds("Hi", 0));
					isHI	=	true;
					GetComponent<Animation>().Play(AnimStr.ValueForKey("Earth_ClickHudong"));
				}
				if(!AnimationStillPlaying(AnimStr.ValueForKey("Earth_ClickHudong"))){
					SetState(EARTH_STATE.DAIJI);
					isHI	=	false;
				}
			}
		    else{
				// Every 5 s without a tap on the earth there is a 50% chance to cross-fade into
				// the idle clip, if the Daiji clip is past 90% or not playing.
				deltime	+=	Time.deltaTime;
				if(deltime>5){
					float r = Random.Range(0f,1f);
					if(r<0.5f){
						if(!AnimationStillPlaying(AnimStr.ValueForKey("Earth_Daiji"))){
							GetComponent<Animation>().CrossFade(AnimStr.ValueForKey("Earth_Xiuxian"));
							if(!AnimationStillPlaying(AnimStr.ValueForKey("Earth_Xiuxian"))){
								SetState(EARTH_STATE.DAIJI);
							}
						}
					}
					else{
						if(!AnimationStillPlaying(AnimStr.ValueForKey("Earth_Daiji"))){
							SetState(EARTH_STATE.DAIJI);
						}
					}
					deltime	=	0f;
				}
				delaytime	+=	Time.deltaTime;

                // Any single-finger touch resets the 30-second idle timer, even one that plants
                // nothing.
                if (Input.touchCount == 1)
                {
                    delaytime = 0;
                    Ray ray = Camera.main.ScreenPointToRay(Input.GetTouch(0).position);
                    RaycastHit[] hits = Physics.RaycastAll(ray);
                    if (Input.GetTouch(0).phase == TouchPhase.Began && isClick)
                    {
                        isClick = false;
                        StartCoroutine("TimeClickLimit");
                        bool isWater = false;
                        bool istouch = false;
                        bool isFloor = false;
                        int Floori = 0;
                        // A water hit wins and ends the loop, so a tap through the lake never
                        // plants a flower. Floori keeps the index of the last floor hit.
                        for (int i = 0; i < hits.Length; i++)
                        {
                            if (hits[i].transform.name == "water")
                            {
                                Instantiate(Shuibo, hits[i].point, Quaternion.identity);
                                StartCoroutine(LoadVoice("TouchWater", 0f));
                                isWater = true;
                                break;
                            }
                            else if (hits[i].transform.name == "Earth_floor")
                            {
                                isFloor = true;
                                Floori = i;
                            }
                            else
                            {
                                istouch = true;
                            }
                        }
                        if (isWater == false && isFloor == true)
                        {
                            // The Flower sound plays only for the first tap after a reset (f ==
                            // 0), and it plays even if that tap plants nothing.
                            if (f == 0)
                            {
                                StartCoroutine(LoadSounds("Flower", 0.2f));
                            }
                            if (f <= 200)
                            {
                                flower_distance = true;
                                GameObject[] Flowersframe = GameObject.FindGameObjectsWithTag("Flowers");
                                foreach (GameObject flower in Flowersframe)
                                {
                                    if (Vector3.Distance(hits[Floori].point, flower.transform.position) < 0.2f)
                                    {
                                        flower_distance = false;
                                    }
                                }
                                if (hits[Floori].transform.name == "Earth_floor" && flower_distance)
                                {
                                    // Too close to the Box object. The return leaves Update for
                                    // this frame, skipping everything after it, including the QiQi
                                    // switch, and flowerIndex does not advance.
                                    if (Vector3.Distance(hits[Floori].point, _tree.transform.position) < 1.4f)
                                    {
                                        return;
                                    }
                                    GameObject flowers = (GameObject)Instantiate(Flowers[flowerIndex], hits[Floori].point, Quaternion.identity);
                                    BabySystem.EventCount("拟人地球-草地开花");
                                    flowers.tag = "Flowers";
                                    flowers.transform.parent = GameObject.Find("Tool").transform;
                                    f++;
                                    if (!GetComponent<Animation>().IsPlaying(AnimStr.ValueForKey("Earth_Zhonghua")))
                                    {
                                        GetComponent<Animation>().Play(AnimStr.ValueForKey("Earth_Zhonghua"));
                                        StartCoroutine(LoadVoice("Clap", 0.5f));
                                        StartCoroutine(LoadVoice("Clap", 1.5f));
                                    }
                                    StartCoroutine(LoadVoice("Flower", 0f));
                                    if (Finger.activeSelf == true)
                                    {
                                        Finger.SetActive(false);
                                        Guangxiao.SetActive(false);
                                    }
                                }
                                // flowerIndex cycles 0, 1, 2 through Flowers, so the array needs
                                // at least three entries. It advances even when the spot was
                                // rejected for crowding.
                                if (flowerIndex < 2)
                                {
                                    flowerIndex = flowerIndex + 1;
                                }
                                else
                                {
                                    flowerIndex = 0;
                                }
                            }
                        }
                    }
                }
				// 30 s without a single-finger touch: the leaves play backward, flowers are
				// destroyed after 0.8 s, the pipe goes back up and the earth returns to the drying
				// state.
				if(delaytime>30){
					f=0;
					Leaf.GetComponent<Animation> ().Play ("leaf");
					Leaf.GetComponent<Animation> ()["leaf"].normalizedTime = 1;
					Leaf.GetComponent<Animation> ()["leaf"].speed = -0.3f;
					GameObject[] Flowersframe2 = GameObject.FindGameObjectsWithTag ("Flowers");
					foreach (GameObject flower in Flowersframe2) {
						Destroy (flower, 0.8f);
					}
					waterPipe.transform.position = new Vector3 (-1.56f, 6.879f, -4.74f);
					SetQiQiState(QIQI_STATE.DAIJI);
					SetState (EARTH_STATE.QIQIHUDONG1);
					StartCoroutine (WaterGunDown ());
				}
				}
			break;
		case EARTH_STATE.XIUXIAN:
			if(!AnimationStillPlaying(AnimStr.ValueForKey("Earth_Xiuxian"))){
				SetState(EARTH_STATE.DAIJI);
			}
			break;
		case EARTH_STATE.ZHONGHUA:
			if(!AnimationStillPlaying(AnimStr.ValueForKey("Earth_Zhonghua"))){
				SetState(EARTH_STATE.DAIJI);
			}
			break;
		case EARTH_STATE.HUDONG:
			if(!AnimationStillPlaying(AnimStr.ValueForKey("Earth_ClickHudong"))){
				SetState(EARTH_STATE.XIUXIAN);
			}
			break;
		case EARTH_STATE.QIQIHUDONG1:
			// Moves the camera to camerapoint02 and schedules the pipe's drop while the earth
			// dries out.
			StartCoroutine(MoveTopos(camerapoint02));
			StartCoroutine (WaterGunDown ());
			Finger.SetActive(false);
			Guangxiao.SetActive(false);
			delaytime	=	0;
			// Drying runs only while the water gun effect is off. Each frame closes 0.99% of the
			// gap, so tree alpha starting at 1 falls below 0.1 after about 232 frames (0.9901^232
			// ≈ 0.099).
			if(FXManager.instance.WaterGun.activeSelf==false){
				for(int i=0;i<EarthGanku.Length;i++){
					float a =  Mathf.Lerp(EarthGanku[i].color.a,1,0.0099f);
					EarthGanku[i].color=new Color(EarthGanku[i].color.r,EarthGanku[i].color.g,EarthGanku[i].color.b,a);
				}
				E_plane.a = Mathf.Lerp(E_plane.a, 1, 0.0099f);
				EarthPlane.GetComponent<Renderer> ().material.color = E_plane;
				E_tree.a = Mathf.Lerp (E_tree.a, 0, 0.0099f);
				Tree.GetComponent<Renderer> ().material.color = E_tree;
				E_mountain.a = Mathf.Lerp (E_mountain.a, 0, 0.0099f);
				Mountain.GetComponent<Renderer>().material.color = E_mountain;
				Lake.position = Vector3.Lerp (Lake.position, new Vector3 (Lake.position.x, -0.5f, Lake.position.z), 0.0099f);
				Leaf.GetComponent<Animation> () ["leaf"].speed = -0.3f;
				// Snaps every value to its end point. The exact 0 for E_tree.a is what the
				// pipe-tap check below compares against.
				if(E_tree.a<0.1f){
					for(int i=0;i<EarthGanku.Length;i++){
						EarthGanku[i].color=new Color(EarthGanku[i].color.r,EarthGanku[i].color.g,EarthGanku[i].color.b,1);
					}
					E_plane.a = 1;
					EarthPlane.GetComponent<Renderer> ().material.color = E_plane;
					E_tree.a = 0;
					Tree.GetComponent<Renderer> ().material.color = E_tree;
					E_mountain.a = 0;
					Mountain.GetComponent<Renderer> ().material.color = E_mountain;
					waterPipe.active	=	true;
					Script.start = true;
				}
			if (waterPipe.active ==true) {
				isGunMove	=	true;
			}
			}
            // Tapping the pipe only after drying has finished sends QiQi flying to PointofQiQi.
            if (isTouched(waterPipe.transform) && E_tree.a==0)
            {
				SetQiQiState(QIQI_STATE.FLY);
				Script.end	=	true;
            }

            if (Input.touchCount == 1)
            {
                Ray ray2 = Camera.main.ScreenPointToRay(Input.GetTouch(0).position);
                RaycastHit	hit;
                if (Input.GetTouch(0).phase == TouchPhase.Began&&Physics.Raycast(ray2,out hit))
				{

                    // These two checks only report events; they do not change state.
                    if (hit.transform.name==this.transform.name)
                    {
                        BabySystem.EventCount("拟人地球-干涸地球");
                    }
                    if (hit.transform.name == this.transform.name && QiQimode==QIQI_STATE.FIREGUN)
                    {
						BabySystem.EventCount("拟人地球-喷水-点地球");
                    }
				}
            }
            break;
        case EARTH_STATE.QIQIHUDONG2:
            // normalizedTime keeps counting past 1 while the clip repeats. If the clip repeats,
            // num becomes 1 once it passes 0.9 and 2 once it passes 1.9, near the end of the
            // second play.
            if (GetComponent<Animation>()[AnimStr.ValueForKey("Earth_QQ_Hudong2")].normalizedTime > 0.9f + num)
            {
                num = num + 1;
            }
            if (num == 2)
            {
                // Returns to idle and shows the finger hint with its glow; planting a flower hides
                // them again.
                SetState(EARTH_STATE.DAIJI);
                tfinger.once = true;
                Finger.SetActive(true);
                Guangxiao.SetActive(true);
                num = 0;
            }
            break;
        }

		// Second state machine, keyed on QiQimode.
		switch(QiQimode){
		case QIQI_STATE.DAIJI:
			// The object named "shuiqiang" is found lazily and kept still, with no gravity and
			// frozen rotation, while QiQi is idle.
			if(PenShui==null){
				PenShui	=	GameObject.Find ("shuiqiang");
			}
			if(PenShui!=null){
				if(PenShui.GetComponent<Rigidbody>()==null){
					PenShui.AddComponent<Rigidbody>();
				}
				PenShui.GetComponent<Rigidbody>().useGravity	=	false;
				PenShui.GetComponent<Rigidbody>().freezeRotation	=	true;

			}
			break;
		case QIQI_STATE.FLY:
			// QiQi and the pipe move toward fixed offsets from PointofQiQi. FIREGUN starts once
			// QiQi is within 0.05 and the pipe within 1 of their targets.
			MoveTo (QiQi,PointofQiQi.position,4);
			isGunMove	=	false;
			MoveTo (waterPipe.transform,new Vector3(PointofQiQi.position.x-0.9f,PointofQiQi.position.y+0.8f,PointofQiQi.position.z),2);
			if(Mathf.Abs(Vector3.Distance(PointofQiQi.position,QiQi.position))<0.05f){
				if(Mathf.Abs(Vector3.Distance(new Vector3(PointofQiQi.position.x-0.9f,PointofQiQi.position.y+0.8f,PointofQiQi.position.z),waterPipe.transform.position))<1){
					SetQiQiState(QIQI_STATE.FIREGUN);
				}
			}
			break;
		case QIQI_STATE.FIREGUN:
				// After the first watering clip passes 90%, the second clip follows, and
				// LateUpdate switches the water effect on.
				if(!AnimationStillPlaying(AnimStr.ValueForKey("QQ_Jiaoshui"),QiQi)){
					QiQi.GetComponent<Animation>().CrossFade(AnimStr.ValueForKey("QQ_Jiaoshui1"));
				}
				if(PenShui==null){
				PenShui	=	GameObject.Find ("shuiqiang");

				}
				Rotation(PenShui.transform);
			break;
		case QIQI_STATE.HAPPY:
			playtime	+=	Time.deltaTime;
			// The check runs once every 5 s because playtime resets whether or not the clip has
			// finished.
			if(playtime>5){
				if(!AnimationStillPlaying(AnimStr.ValueForKey("QQ_Huanghu"),QiQi)){
					SetQiQiState(QIQI_STATE.FLYGOBACK);
					}
				playtime = 0;
			}
			break;
		case QIQI_STATE.FLYGOBACK:
			// Moves at half-speed lerp and snaps into place once within 0.5 units, then returns
			// QiQi to idle.
			MoveTo (QiQi,OldQiQiPosition,0.5f);
			if(Mathf.Abs(Vector3.Distance(QiQi.position,OldQiQiPosition))<0.5f){
				QiQi.position = OldQiQiPosition;
				SetQiQiState(QIQI_STATE.DAIJI);
			}
			break;

		}
}

	/// <summary>
	/// Runs after both Update switches, so it sees the states they left for this frame.
	/// </summary>
	void LateUpdate(){

		if (mode == EARTH_STATE.HUDONG) {
		
			if(AnimationStillPlaying(AnimStr.ValueForKey("Earth_ClickHudong"))==false){
				SetState(EARTH_STATE.DAIJI);
				}
		} else if (mode == EARTH_STATE.QIQIHUDONG1) {
				if(AnimationStillPlaying(AnimStr.ValueForKey("Earth_QQ_Hudong1"))==false){
					// The Thirst sound plays only while the loop clip is not yet playing, which is
					// the frame the intro clip hands over to the loop.
					if(GetComponent<Animation>().IsPlaying(AnimStr.ValueForKey("Earth_QQ_Hudong1_Loop"))==false){
						StartCoroutine(LoadSounds("Thirst",0));
					}
					GetComponent<Animation>().CrossFade(AnimStr.ValueForKey("Earth_QQ_Hudong1_Loop"));
				}
		}
		// Turns on the water effect once QiQi's first watering clip passes 90%; from then on
		// particle hits reach OnParticleCollision.
		if(QiQimode==QIQI_STATE.FIREGUN){
			if(AnimationStillPlaying(AnimStr.ValueForKey("QQ_Jiaoshui"),QiQi)==false){
					FXManager.instance.SetActive(FXTYPE.WATERGUN,true);
			}	
		}
		}




	/// <summary>
	/// Waits 15 s when BabySystem reports "fr" and 10 s otherwise, then clears the hit count and
	/// dries the earth again.
	/// </summary>
	IEnumerator UpdateCoroutine(){
		if ("fr" == BabySystem.GetLanguage())
		{
            yield return new WaitForSeconds(15);
		}
        else
        {
			yield return new WaitForSeconds(10);
        }
        ParticleHit = 0;
        SetState(EARTH_STATE.QIQIHUDONG1);
	}

	/// <summary>
	/// Each step lerps from the camera's current pose toward tra by SmoothStep(i), with i growing
	/// by deltaTime/5. At i ≥ 1, about 5 s in, the camera lands on tra. The coroutine ends once
	/// position and Euler angles are both within 0.1.
	/// </summary>
	IEnumerator MoveTopos(Transform tra){
		float i = 0.0f;
		while (true) {
			Vector3 sourcePos	=	Camera.main.transform.position;
			Vector3 sourceRo	=	Camera.main.transform.eulerAngles;
			Vector3 destPos		=	tra.position;
			Vector3 destRo		=	tra.eulerAngles;
			Camera.main.transform.position		=	Vector3.Lerp(sourcePos,destPos,Mathf.SmoothStep(0.0f, 1.0f, i));
			Camera.main.transform.eulerAngles	=	Vector3.Lerp(sourceRo,destRo,Mathf.SmoothStep(0.0f, 1.0f, i));
			i += Time.deltaTime/5;
			if (Vector3.Distance(sourcePos,destPos)<0.1f&&Vector3.Distance(sourceRo,destRo)<0.1f) {
				yield break;
			}
			yield return 0;
		}

	}


	/// <summary>
	/// Each call moves the earth 0.6% of the way back toward watered. From tree alpha 0, 150 hits
	/// give about 1 - 0.994^150 ≈ 0.59. The 351st hit snaps everything to watered and hands off to
	/// the happy states.
	/// </summary>
	void OnParticleCollision(){
		ParticleHit ++;
		if (ParticleHit > 150) {
			scripofarrow.end = true;
		}
		if (ParticleHit > 350) {
			SetState(EARTH_STATE.QIQIHUDONG2);
			SetQiQiState(QIQI_STATE.HAPPY);
			FXManager.instance.SetActive(FXTYPE.WATERGUN,false);
			Leaf.GetComponent<Animation> ()["leaf"].speed = 0.3f;
			Leaf.GetComponent<Animation> ().CrossFade ("leaf");
			ParticleHit = 0;
			E_plane.a = 0;
			EarthPlane.GetComponent<Renderer> ().material.color = E_plane;
			E_tree.a = 1;
			Tree.GetComponent<Renderer> ().material.color = E_tree;
			E_mountain.a = 1;
			Mountain.GetComponent<Renderer>().material.color = E_mountain;
			Lake.position = lakeposition;
			
			
		}
		for(int i=0;i<EarthGanku.Length;i++){
			float a =  Mathf.Lerp(EarthGanku[i].color.a,0,0.006f);
			EarthGanku[i].color=new Color(EarthGanku[i].color.r,EarthGanku[i].color.g,EarthGanku[i].color.b,a);
		}

		E_plane.a = Mathf.Lerp(E_plane.a, 0, 0.006f);
		EarthPlane.GetComponent<Renderer> ().material.color = E_plane;

		E_tree.a = Mathf.Lerp (E_tree.a, 1, 0.006f);
		Tree.GetComponent<Renderer> ().material.color = E_tree;

		E_mountain.a = Mathf.Lerp (E_mountain.a, 1, 0.006f);
		Mountain.GetComponent<Renderer>().material.color = E_mountain;

		Lake.position = Vector3.Lerp (Lake.position, lakeposition, 0.006f);
		// Every hit puts the floating pipe back at its spawn point.
		waterPipe.transform.position	=	shuiqiangPos;

	}

	/// <summary>
	/// True only on the frame a single touch begins and the first raycast hit has obj's name. Any
	/// object with the same name also matches.
	/// </summary>
	private bool isTouched(Transform obj){
        if (Input.touchCount == 1)
        {
            Ray ray = Camera.main.ScreenPointToRay(Input.GetTouch(0).position);
            RaycastHit hit;

            if (Input.GetTouch(0).phase == TouchPhase.Began && Physics.Raycast(ray, out hit))
            {
                if (hit.transform.name == obj.name)
                {
                    return true;
                }
            }

        }
        return false;
	}
	bool AnimationStillPlaying(string animationName, Transform obj = null)
	{
		// True only while the clip is playing on obj (the earth by default) and under 90% through,
		// so every transition that waits on it fires at 90% rather than at the clip's end. A clip
		// that is not playing counts as finished at once.
		Animation anim = (obj != null ? obj : transform).GetComponent<Animation>();
		return anim.IsPlaying(animationName) && anim[animationName].normalizedTime < 0.9f;
	}
	
	/// <summary>
	/// Closes v * deltaTime of the remaining gap each call. At 60 fps, v = 4 closes about 6.7% per
	/// frame, so the object eases in without landing exactly.
	/// </summary>
	private void MoveTo(Transform obj,Vector3 target,float v){
		obj.position = Vector3.Lerp (obj.position, target, v*Time.deltaTime);
	}

	private void RotateTo(Transform obj,float angle){
	// A lerp factor of 1 returns angle itself, so the local x angle is set outright.
	float	x	=	Mathf.Lerp(obj.localEulerAngles.x,angle,1);
	obj.localEulerAngles = new Vector3(x,obj.localEulerAngles.y,obj.localEulerAngles.z);

	}

	//调整水枪
	private void Rotation(Transform obj){
		// Aiming needs a hit on "WaterGunTrigger". The hit point is raised 0.7 and its z is fixed
		// 0.45 ahead of the gun, and if no trigger is hit the previous hitpoint is reused.
		// Vector3.Lerp clamps its factor 2 to 1, so forward becomes the unit vector from hitpoint
		// to the gun.
		if (Input.touchCount == 1) {
			if (Input.GetTouch (0).phase == TouchPhase.Began&&isClick) {
				BabySystem.EventCount("拟人地球-喷水-调整水枪");
				isClick = false;
				StartCoroutine("TimeClickLimit");
				Ray ray = Camera.main.ScreenPointToRay (Input.GetTouch (0).position);
				RaycastHit[] hits = Physics.RaycastAll (ray);
				for (int i = 0; i < hits.Length; i++) {
						if (hits [i].transform.name == "WaterGunTrigger") {
							hitpoint	=	hits[i].point;
							hitpoint.y	=	hits[i].point.y+0.7f;
							hitpoint.z  =	obj.position.z+0.45f;
						}
				}	
				obj.forward = Vector3.Lerp(obj.forward,Vector3.Normalize(obj.transform.position - hitpoint),2);
			}
			// Dragging re-aims every Moved frame without the isClick debounce.
			if (Input.GetTouch (0).phase == TouchPhase.Moved) {


				Ray ray2 = Camera.main.ScreenPointToRay (Input.GetTouch (0).position);
				RaycastHit[] hits2 = Physics.RaycastAll (ray2);
				for (int i = 0; i < hits2.Length; i++) {
			

					if (hits2 [i].transform.name == "WaterGunTrigger") {
						hitpoint	=	hits2[i].point;
						hitpoint.y	=	hits2[i].point.y+0.7f;
						hitpoint.z  =	obj.position.z+0.45f;
					}
				}	
					obj.forward = Vector3.Lerp(obj.forward,Vector3.Normalize(obj.transform.position - hitpoint),2);
			}
			
		}
	}
	/// <summary>
	/// Plays on this object's own AudioSource only when that source is idle and the "DesSound"
	/// object exists and is silent. Otherwise the sound is skipped, not queued.
	/// </summary>
	private	IEnumerator LoadSounds(string name,float sec)
	{

		yield return new WaitForSeconds(sec);

		if (GetComponent<AudioSource>().isPlaying==false) {
			GameObject BtnManager = GameObject.Find("DesSound");
			if (BtnManager!=null&&BtnManager.GetComponent<AudioSource>().isPlaying==false) {
				GetComponent<AudioSource>().clip =	sound.transform.FindChild(name).GetComponent<AudioSource>().clip;
				GetComponent<AudioSource>().Play();
			}
		}
	}
	/// <summary>
	/// Plays the named child of voice after sec seconds unless it is already playing. So the second
	/// "Clap", 1 s after the first, plays only if the first has already stopped.
	/// </summary>
	public	IEnumerator LoadVoice(string name,float sec)
	{
		yield return new WaitForSeconds(sec);
		if (voice.transform.FindChild(name).GetComponent<AudioSource> ().isPlaying == false) {
			voice.transform.FindChild(name).GetComponent<AudioSource> ().Play ();
		}
	}

	/// <summary>
	/// Stops the named child of voice at once.
	/// </summary>
	public	void	StopVoice(string name)
	{
		voice.transform.FindChild(name).GetComponent<AudioSource>().Stop();
	}

    /// <summary>
    /// After 4.8 s, moves the pipe one step toward its lower spot, about 10% of the way at 60 fps,
    /// unless FLY has cleared isGunMove.
    /// </summary>
    IEnumerator WaterGunDown()
    {
        yield return new WaitForSeconds(4.8f);
		if(isGunMove){
        MoveTo(waterPipe.transform, new Vector3(-1.56f, 0.281f, -4.74f), 6f);
			}
    }
	/// <summary>
	/// Started by string name so that StopCoroutine("TimeClickLimit") could find it.
	/// </summary>
	IEnumerator TimeClickLimit()
	{
		yield return new WaitForSeconds (0.1f);
		isClick = true;
	}
}

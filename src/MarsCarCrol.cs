/*
 * Drives the Mars car minigame. StartCar scatters the jewels, picks one as gold and shows its
 * sprite. In DRIVE, tapping MarsCarFloor moves LookAtPos; LateUpdate turns the car, neck and head
 * toward it and drives until within 0.5. Stopping within 0.5 of a jewel switches to DIG, where
 * each tap adds to the slider. When the slider is full, the jewel flies to the head through
 * JewelCrol, which calls Success (fireworks, then the car is replaced after 5 s) or Fail (the
 * wrong jewel is destroyed and driving resumes).
 */
using UnityEngine;
using System.Collections;

public class MarsCarCrol : MonoBehaviour {


	public static MarsCarCrol instance;
	/// <summary>
	/// WIN and NONE block both tapping and driving while the dug jewel flies to the head.
	/// </summary>
	private  const int DRIVE = 0;
	private  const int DIG = 1; 
	private  const int WIN = 2; 
	private  const int NONE = 3;
	public int mode; 

	public MarsFace Face;
	public FaceSprite Facesprite;
	public Transform mNeck;
	public Transform mHead;
	public Transform mCar;
	public GameObject mLight;
	public Transform[] Jewel;
	public Transform LookAtPos;

	Transform CarArea;
	Transform TarJewel;
	public Transform GoldJewel;


	bool isStart = false;

	
	MarsJewelSlider Slider;
	
	public float t;
	void Awake() {

		instance = this;	
	}

	void Start () {

		Facesprite = GameObject.Find("MarsFace").GetComponent<FaceSprite>();
		Facesprite.GetComponent<UISprite>().alpha =1;
		CarArea = GameObject.Find("CarArea").transform;
		Slider = GameObject.Find("MarsSlider").GetComponent<MarsJewelSlider>();
		mode = DRIVE;
	}
	
	// Update is called once per frame
	

	void Update () {

		// Only the first phase of a single touch acts; multi-touch input is ignored.
		if(isStart&& Input.touchCount ==1)
		{
			Ray ray = Camera.main.ScreenPointToRay(Input.GetTouch(0).position); 

			if(Input.GetTouch(0).phase == TouchPhase.Began){
				if(mode == DRIVE) {
					RaycastHit hit1;
					if(Physics.Raycast(ray,out hit1)){	      
						if(hit1.transform.tag == "MarsCarFloor") {
							LookAtPos.position =hit1.point;
						}
					}
				}
				else if(mode == DIG) {
					Slider.AddValue(1f); 
					if(Slider.GetValue() >=1f){
						if(TarJewel == GoldJewel) {
							StartCoroutine(MarsControl.instance.LoadVoice("FindTrue",0.0f));
							TarJewel.GetComponent<JewelCrol>().isMove = true;
							BabySystem.EventCount("拟人火星-收集正确");
							mode = WIN;
						}
						else {
							StartCoroutine(MarsControl.instance.LoadVoice("FindFalse",0.0f));
							TarJewel.GetComponent<JewelCrol>().isMove = true;
							BabySystem.EventCount("拟人火星-收集错误");
							mode = NONE;
						}
					}
				}
			}
		}	
	}
	void LateUpdate() {
		// tr keeps the car's own height, so the car only yaws; SpinePos does the same at neck
		// height, while the head looks straight at the target.
		Vector3 tr = new Vector3(LookAtPos.position.x,transform.position.y,LookAtPos.position.z);

		Vector3 SpinePos = new Vector3(LookAtPos.position.x,mNeck.position.y,LookAtPos.position.z);
		mCar.LookAt(tr);
		mNeck.LookAt(SpinePos);
		mHead.LookAt(LookAtPos.position);
		
		Move();
	}

	void Move() {
		if(mode != DRIVE) {return ;}
				
		// Drives forward at one unit per second along the car's facing until within 0.5 of
		// LookAtPos.
		if(Mathf.Abs(Vector3.Distance(LookAtPos.position,mCar.position))>=0.5f){
			StartWheel(true);		
			mCar.position += mCar.forward*Time.deltaTime;
		}
		else {	
			StartWheel(false);				
			// Only a stop within 0.5 of a jewel that still exists starts a dig, and the first
			// match in array order wins. Jewels destroyed by Fail compare equal to null and are
			// skipped.
			for(int i = 0;i<Jewel.Length;i++) {
				if(Jewel[i]!= null && Mathf.Abs(Vector3.Distance(LookAtPos.position,Jewel[i].position))<=0.5f) {
					//发现珠宝
					BabySystem.EventCount("拟人火星-收集矿石");
					StartCoroutine(MarsControl.instance.LoadVoice("Find",0.0f));
					mode = DIG;	
					TarJewel = Jewel[i];
					Slider.SetSlider(TarJewel.gameObject);
					
					return;
				}

			}
		}

	}

	void SetJewel() {
		
		Random.seed = (int) Time.time;
		// Each jewel lies along a random horizontal direction from CarArea, with jewel i at
		// distance Interval*i, so jewel 0 sits at the centre. Example: localScale.y 4 with 3
		// jewels gives Interval 0.9 and distances 0, 0.9 and 1.8.
		float Interval =CarArea.localScale.y/(Jewel.Length+1) -0.1f;
		for(int i = 0; i < Jewel.Length; i++){
			Jewel[i].gameObject.SetActive(true);
			Vector3 direction = new Vector3(Random.Range(-1f,1f),-0.01f,Random.Range(-1f,1f));
			direction.Normalize();
			Jewel[i].position = direction*Interval*i + CarArea.position+ Vector3.up*0.1f;
		}
		// Integer Random.Range excludes its upper bound, so any jewel can be the gold one.
		// goldIndex + 1 is the sprite number.
		int goldIndex = Random.Range(0,Jewel.Length);
		GoldJewel = Jewel[goldIndex];
		Facesprite.SetJewel(goldIndex +1);
		t = goldIndex +1;
	}
	/// <summary>
	/// Puts a fresh CarPrefab instance under Tool in MarsControl, destroys this car and returns
	/// MarsControl to DAIJI.
	/// </summary>
	IEnumerator destroy(float sec) {
		yield return new WaitForSeconds(sec);
		MarsControl.instance.MarsCar = Instantiate(MarsControl.instance.CarPrefab);
		MarsControl.instance.MarsCar.transform.parent = GameObject.Find("Tool").transform;
		Destroy(gameObject);
		MarsControl.instance.SetState(MARS_STATE.DAIJI);
	}

	public void StartCar() {
		mLight.SetActive(true);
		SetJewel();
		isStart = true;
	}

	void StartWheel(bool b) {
		CarWheel.SetStart(b);
		if(b) {
			StartCoroutine(MarsControl.instance.LoadVoice("CarMove",0.0f));
		}
		else {
			MarsControl.instance.StopVoice("CarMove");
		}
	}

	public void Success() {
		Facesprite.SetFace(0);
		StartCoroutine(destroy(5.0f));
		// Turning yanhua off and then on re-enables it even if it was already on; each child
		// ParticleSystem is then played.
		MarsControl.instance.yanhua.SetActive(false);
		MarsControl.instance.yanhua.SetActive(true);
		ParticleSystem[] p= MarsControl.instance.yanhua.GetComponentsInChildren<ParticleSystem>();
		for(int i = 0 ; i < p.Length; i++){
			p[i].Play();
		}
	}
	public void Fail() {
		Facesprite.SetFace(1);
		// Destroying the wrong jewel keeps Move from choosing it again; after 3 s, ShowTrueJewel
		// shows the gold jewel's sprite again through t.
		Destroy(TarJewel.gameObject);
		StartCoroutine(ShowTrueJewel());
		mode = DRIVE;
	}

	public void EndCarGame() {
		// Acts only while MarsControl is in CAR mode, and then replaces the car at once.
		if(MarsControl.instance.mode== MARS_STATE.CAR) {
			StartCoroutine(destroy(0.0f));
		}
	}

	IEnumerator ShowTrueJewel(){
		yield return new WaitForSeconds(3f);
		Facesprite.SetJewel(t);
	}

}

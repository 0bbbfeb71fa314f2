/*
 * Runs a spinning-top round as a state machine driven from FixedUpdate: FALLDOWN, FALLDOWN0 and
 * SHAKE play the intro, DAIJI idles until the player touches this object or a coloured ball,
 * XUANZHUAN lets the player push TopSelf by dragging, and RETURN settles a win or a loss and goes
 * back to DAIJI. SetState does the one-off work of entering a state, and UpdateMode polls that
 * state's exit condition. Coroutines move the camera and balls, rebuild the balls after a round
 * and play audio. The flags they set (canmoveto03, TLongroung, isPlaySound2) gate the state logic.
 * WeiLangCrol and the DragRecognizer callback read or feed the shared fields.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Talmenix.BabyModule;
using DG.Tweening;

public class TuXingControl : MonoBehaviour
{
    /// <summary>
    /// Set in Awake, so other components can reach the current controller, for example WeiLangCrol
    /// when it checks TopSelf.
    /// </summary>
    public static TuXingControl instance = null;
    const int DAIJI = 0;
    const int ZHUANQUAN = 1;
    const int FLY = 2;
    const int KAIXIN = 3;

    public Transform camerapoint01;
    public Transform camerapoint02;
    public Transform camerapoint03;

    /// <summary>
    /// Maps animation keys to clip names. It is assigned in Start before the first SetState call,
    /// because every CrossFade in SetState goes through it.
    /// </summary>
    StringUseObj AnimStr;

    public GameObject ScenePrefab;                      //土星和四个颜色球
    public GameObject[] TopPrefab;
    public GameObject SmallHitPre, BigHitPre;           //碰撞粒子效果
    public GameObject TopSelf, TopSelfPrefab;           //土星陀螺
    public GameObject[] Body;                           //土星喵喵
    public float vMove=1f; 
    public float maxForce;

    /// <summary>
    /// An entry reads as null once its ball is destroyed, which is how XUANZHUAN detects a win. The
    /// whole array is null from the end of a round until Reshow rebuilds it.
    /// </summary>
    [HideInInspector]
    public GameObject[] Tops;                           //颜色球
    GameObject[] star;                                  //金星

    /// <summary>
    /// When an entry is true during XUANZHUAN, the matching star is raised. Reshow lowers the star
    /// and clears the entry.
    /// </summary>
    public bool[] starshow;                             //控制金星是否显示

     
    /// <summary>
    /// Holds the most recently spawned hit effect from OnCollisionStay.
    /// </summary>
    public GameObject TopHit;                           //碰撞结果 - 大碰撞or小碰撞
    /// <summary>
    /// Changed only by SetState; UpdateMode checks it on every fixed step.
    /// </summary>
    TUXING_STATE mode;
    /// <summary>
    /// Cleared in RETURN, so the slide hint is spawned only in the first round.
    /// </summary>
    bool isfir = true;                                  //判断是否是第一次玩游戏 

    public Rect rect;
    Vector3 OriginPosint;
    Vector3 TargetPoint;

    public GameObject Tipofslideobj;                  //滑动提示手指
    float Tipofslideinittime;
    public GameObject Tipofslideobj2;                 //滑动提示手指  
    public int Tipslide1suc;                          //滑动提示 页面1 是否播放完成 （开始转动土星）
    
    /// <summary>
    /// False on every DAIJI step and true on every RETURN step.
    /// </summary>
    public bool isre;

    /// <summary>
    /// Set by TopMoveTopos when any ball reaches its target and cleared in RETURN.
    /// </summary>
    bool TLongroung;                                  //判断颜色球是否移动到地面
    /// <summary>
    /// Time of the last idle clip switch; DAIJI alternates clips only after more than 5 seconds
    /// past this.
    /// </summary>
    float Daijianiinittime;                           //点击场景中的土星人播放待机和休息一次性动画 每5秒播放一个动画

    /// <summary>
    /// Becomes true only when MoveTopos reaches camerapoint02 and is cleared on entering SHAKE and
    /// RETURN, so touches in DAIJI are ignored while the camera is still travelling.
    /// </summary>
    bool canmoveto03;                                 //镜头动画是否播放完毕

    public Transform top_cheng_Tarpos;
    public Transform top_fen_Tarpos;
    public Transform top_lan_Tarpos;
    public Transform top_lv_Tarpos;

    public GameObject Shadow;

    GameObject MiaoMiao;
    /// <summary>
    /// Read each frame by UpdateMiaoMode: 2 walks MiaoMiao to PointofMiaoMiao, 3 waits 5 seconds,
    /// and 0 and 1 do nothing.
    /// </summary>
    int MiaoMiaomode;
    public Transform PointofMiaoMiao;

    WeiLangCrol WeiLang;

    Vector2 BeginTouchPos;
    Vector2 Force;
    float time;

    /// <summary>
    /// Set only after the Fail clip actually plays, so the fail sound is tried each step until it
    /// plays once per round. DAIJI resets it.
    /// </summary>
    bool isPlaySound2=false;
    /// <summary>
    /// Set in XUANZHUAN when all balls are gone and cleared by OnTriggerEnter and by a TopSelf
    /// below y = -1; RETURN reads it to choose win or loss.
    /// </summary>
    public bool isSuccess;
    
    public GameObject tempCamera;
    public GameObject Fireworks;
    public GameObject sound;
    public GameObject voice;


    private bool isbetouch = false;
    private Vector3 OriginPos;
    private Vector3 hitpoint;

    private GameObject finger;
    private Vector3 touchWorldPos;

    /// <summary>
    /// Gates OnDrag; true on every XUANZHUAN step.
    /// </summary>
    private bool isRoll;
    public GameObject Target;
    /// <summary>
    /// True between the Started and Ended phases of a drag.
    /// </summary>
    public static bool isDragTuoluo;

    /// <summary>
    /// Builds the scene before any Start runs: the scene prefab, the per-language sound prefab, one
    /// ball per TopPrefab entry and the four star lookups.
    /// </summary>
    void Awake()
    {
        PlayerPrefs.SetString("Scene", "niren");
        BabySystem.EventCount("进入拟人土星");
        instance = this;

        //载入场景土星和颜色球
        GameObject whole = Instantiate(ScenePrefab);
        whole.transform.parent = GameObject.Find("Tool").transform;

        //声音载入
        sound = (GameObject)Instantiate(Resources.Load("AudioPrefabs/TuXing/" + GlobalData.instance.cLanguage + "/TuXing"));
        sound.transform.FindChild("Success").GetComponent<AudioSource>().clip = BabySound.LoadClip("TuXing/Success");
        sound.transform.FindChild("Fail").GetComponent<AudioSource>().clip = BabySound.LoadClip("TuXing/Fail");
        sound.transform.FindChild("Begin").GetComponent<AudioSource>().clip = BabySound.LoadClip("TuXing/Begin");

        //颜色球
        finger = GameObject.Find("FingerGestures");
        Tops = new GameObject[TopPrefab.Length];
        for (int i = 0; i < TopPrefab.Length; i++)
        {
            Tops[i] = Instantiate(TopPrefab[i]);
            Tops[i].transform.parent = GameObject.Find("Tool").transform;
            // FreezePosition is added to the prefab's own constraints, so the balls hold still
            // until a round begins and DAIJI replaces the constraints with FreezeRotation.
            Tops[i].GetComponent<Rigidbody>().constraints = Tops[i].GetComponent<Rigidbody>().constraints | RigidbodyConstraints.FreezePosition;
        }
        WeiLang = GameObject.Find("WeiLang").GetComponent<WeiLangCrol>();

        //金星
        star = new GameObject[4];
        star[0] = GameObject.Find("Star_cheng");
        star[1] = GameObject.Find("Star_fen");
        star[2] = GameObject.Find("Star_lan");
        star[3] = GameObject.Find("Star_lv");

        //金星开关
        starshow = new bool[4];
        //默认为关闭状态
        for (int i = 0; i < 4; i++)
        {
            starshow[i] = false;
        }
        Target = GameObject.Find("Target");
    }

    /// <summary>
    /// AnimStr must be assigned before SetState(FALLDOWN) because that call looks up a clip name
    /// through it.
    /// </summary>
    void Start()
    {
        BabySystem.HideAdView();

        // Used by OnDrag as the drag start point; assigning it to a Vector2 keeps only x and y.
        OriginPos = transform.position;
        AnimStr = StringUseObj.instance;

        SetState(TUXING_STATE.FALLDOWN);
        OriginPosint = transform.position;

        MiaoMiao = QiMiaoControl.instance.MIAOMIAO.gameObject;
        // Detaches the voice object so it no longer follows this object's transform.
        voice.transform.parent = null;
    }

    /// <summary>
    /// finger is found in Awake, which runs before OnEnable, so the recognizer lookup has its
    /// object. OnDisable removes the same handler so a disabled controller gets no drags.
    /// </summary>
    void OnEnable(){
        DragRecognizer recognizer = finger.GetComponent<DragRecognizer>();        
        recognizer.OnGesture+=OnDrag;
    }

    void OnDisable(){
        DragRecognizer recognizer = finger.GetComponent<DragRecognizer>();
        recognizer.OnGesture -= OnDrag;
    }

    /// <summary>
    /// Only acts while isRoll is true. isRoll is set on every step in XUANZHUAN and cleared on a
    /// win, a loss or in MiaoMiao mode 3.
    /// </summary>
    void OnDrag(DragGesture gesture){
        if (isRoll)
        {
            float dx = gesture.DeltaMove.x;
            float dy = gesture.DeltaMove.y;
            switch (gesture.Phase)
            {
                case ContinuousGesturePhase.Started:
                    hitpoint = gesture.Raycast.Hit3D.point;
                    // BeginTouchPos receives OriginPos rather than the touch position; the Vector3
                    // becomes a Vector2 and loses z.
                    BeginTouchPos = OriginPos;
                    isDragTuoluo = true;
                    break;
                case ContinuousGesturePhase.Updated:
                    // Each per-update delta is clamped to ±20 before being scaled, which caps a
                    // single push. For example, dx = 45 becomes 20, giving an impulse of 20 / 30 ≈
                    // 0.67.
                    if (dx > 20)
                    {
                        dx = 20;
                    }
                    if (dx < -20)
                    {
                        dx = -20;
                    }
                    if (dy > 20)
                    {
                        dy = 20;
                    }
                    if (dy < -20)
                    {
                        dy = -20;
                    }
                    // Screen y drives world z, so dragging up pushes TopSelf away along z, and the
                    // y force is always 0.
                    TopSelf.GetComponent<Rigidbody>().AddForce(dx / 30, 0, dy / 30, ForceMode.Impulse);

                    break;
                case ContinuousGesturePhase.Ended:
                    isDragTuoluo = false;                   
                    // Releasing only damps once: velocity moves toward zero by Time.deltaTime / 3,
                    // about 0.6% at 60 fps.
                    TopSelf.GetComponent<Rigidbody>().velocity = Vector3.Lerp(TopSelf.GetComponent<Rigidbody>().velocity, new Vector3(0, 0, 0), Time.deltaTime / 3);
                    break;
            }
        }
    }
 

    /// <summary>
    /// Runs the one-off entry actions for a state and records it in mode; the check that leaves the
    /// state is in UpdateMode.
    /// </summary>
    public void SetState(TUXING_STATE state)
    {
        switch (state)
        {
            case TUXING_STATE.FALLDOWN:
                GetComponent<Animation>().CrossFade(AnimStr.ValueForKey("Tu_Diaoxia"));
                mode = TUXING_STATE.FALLDOWN;
                break;

            case TUXING_STATE.FALLDOWN0:
                // The fall voice plays after a 1 second delay while the second fall clip
                // crossfades in.
                StartCoroutine(LoadVoice("FallDown", 1));
                GetComponent<Animation>().CrossFade(AnimStr.ValueForKey("Tu_Diaoxia1"));
                mode = TUXING_STATE.FALLDOWN0;
                break;

            case TUXING_STATE.SHAKE:
                // SHAKE ends when ShakeCamera clears isshakeCamera, which UpdateMode polls.
                ShakeCamera.instance.isshakeCamera = true;
                mode = TUXING_STATE.SHAKE;
                canmoveto03 = false;
                break;

            case TUXING_STATE.DAIJI:
                // Entering DAIJI starts the camera toward camerapoint02; canmoveto03 turns true on
                // arrival, which enables the touch checks in UpdateMode.
                Shadow.SetActive(true);
                BabySystem.ShowAdView(ADPosition.TOP_CENTER, true);
                isPlaySound2 = false;
                StartCoroutine(MoveTopos(camerapoint02));
                // A TopSelf left inactive by RETURN is destroyed here, so only one top exists per
                // round.
                if (TopSelf != null)
                {
                    Destroy(TopSelf);
                }
                Daijianiinittime = Time.time;
                GetComponent<Animation>().CrossFade(AnimStr.ValueForKey("Tu_Daiji"));
                mode = TUXING_STATE.DAIJI;
                break;

            // Each round creates a new TopSelf and hides the Body objects and Shadow;
            // WeiLang.IsBegin starts its reveal sequence.
            case TUXING_STATE.XUANZHUAN:
                BabySystem.HideAdView();
                SetBody(false);
                WeiLang.IsBegin = true;
                TopSelf = Instantiate(TopSelfPrefab);

                StartCoroutine(LoadSounds("Begin", 0));

                GetComponent<Animation>().CrossFade(AnimStr.ValueForKey("Tu_Xuanzhuan"));
                mode = TUXING_STATE.XUANZHUAN;
                break;

            // TopSelf is only deactivated here; it is destroyed the next time DAIJI is entered.
            case TUXING_STATE.RETURN:
                canmoveto03 = false;
                WeiLang.IsBegin = false;
                TopSelf.SetActive(false);
                mode = TUXING_STATE.RETURN;
                break;
        }
    }

    /// <summary>
    /// Accepts only 0 to 3; any other value leaves MiaoMiaomode unchanged.
    /// </summary>
    public void SetMiaoMiaoState(int state)
    {
        switch (state)
        {
            case 0:
                MiaoMiaomode = 0;
                break;
            case 2:
                MiaoMiaomode = 2;
                break;
            case 1:
                MiaoMiaomode = 1;
                break;
            case 3:
                MiaoMiaomode = 3;
                break;
        }
    }

    /// <summary>
    /// Distance clamping and MiaoMiao movement run per frame, while the state machine runs per
    /// physics step in FixedUpdate.
    /// </summary>
    void Update()
    {
        CountTheDistance();
        UpdateMiaoMode();
    }

    void FixedUpdate()
    {
        UpdateMode();
    }

    void LateUpdate()
    {
    }

    void UpdateMode()
    {
        switch (mode)
        {
            // AnimationStillPlaying turns false at 90% of the clip, so FALLDOWN0 starts slightly
            // before the first fall clip ends. For example, a 2 s clip hands over at 1.8 s.
            case TUXING_STATE.FALLDOWN:
                if (!AnimationStillPlaying(AnimStr.ValueForKey("Tu_Diaoxia")))
                {
                    SetState(TUXING_STATE.FALLDOWN0);
                }
                break;
            // This test uses IsPlaying alone, so the second fall clip runs to its end before the
            // shake starts.
            case TUXING_STATE.FALLDOWN0:
                if (!GetComponent<Animation>().IsPlaying(AnimStr.ValueForKey("Tu_Diaoxia1")))
                {
                    SetState(TUXING_STATE.SHAKE);
                }
                break;
            case TUXING_STATE.SHAKE:
                if (!ShakeCamera.instance.isshakeCamera)
                {
                    SetState(TUXING_STATE.DAIJI);
                }
                break;
            case TUXING_STATE.DAIJI:
                // After the 5 second wait, idle alternates Tu_Xiuxian and Tu_Daiji, switching once
                // the current clip is past 90% and restarting the wait.
                if(Time.time - Daijianiinittime > 5){
                     if (GetComponent<Animation>().IsPlaying(AnimStr.ValueForKey("Tu_Xiuxian")))
                     {
                         if (!AnimationStillPlaying(AnimStr.ValueForKey("Tu_Xiuxian")))
                         {
                             GetComponent<Animation>().CrossFade(AnimStr.ValueForKey("Tu_Daiji"));
                             Daijianiinittime = Time.time;
                         }
                     }
                     else if (GetComponent<Animation>().IsPlaying(AnimStr.ValueForKey("Tu_Daiji"))){
                         if (!AnimationStillPlaying(AnimStr.ValueForKey("Tu_Daiji")))
                         {
                             GetComponent<Animation>().CrossFade(AnimStr.ValueForKey("Tu_Xiuxian"));
                             Daijianiinittime = Time.time;
                         }
                     }
                }
                isre = false;
                //鼠标点击土星后镜头发生位置变化
                if (canmoveto03 && Tops != null && isTouched(transform))
                {
                    SetState(TUXING_STATE.XUANZHUAN);
                    if (isfir)
                    {
                        GameObject slide = Instantiate(Tipofslideobj);
                        slide.transform.parent = GameObject.Find("Tool").transform;
                        slide.transform.FindChild("finger").GetComponent<tipofpositionforscreen>().start = true;
                    }
                    StartCoroutine(MoveTopos(camerapoint03));
                    // The balls glide to their targets only if all four still exist. Replacing the
                    // constraints with FreezeRotation frees their position so they can be knocked
                    // away.
                    if (Tops[0] && Tops[1] && Tops[2] && Tops[3])
                    {
                        StartCoroutine(TopMoveTopos(Tops[0].transform, top_cheng_Tarpos));
                        StartCoroutine(TopMoveTopos(Tops[1].transform, top_fen_Tarpos));
                        StartCoroutine(TopMoveTopos(Tops[2].transform, top_lan_Tarpos));
                        StartCoroutine(TopMoveTopos(Tops[3].transform, top_lv_Tarpos));
                        for (int i = 0; i < TopPrefab.Length; i++)
                        {
                            Tops[i].GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeRotation;
                        }
                    }
                    // This loop indexes four entries, so Tops is expected to hold at least four
                    // balls here.
                    for (int i = 0; i < 4; i++)
                    {
                        Tops[i].GetComponent<TopControl>().star = true;
                        Tops[i].GetComponent<TipofScale>().end = true;
                    }
                }
                //鼠标点击陀螺后镜头发生位置变化
                if (Input.touchCount == 1)
                {
                    Ray ray = Camera.main.ScreenPointToRay(Input.GetTouch(0).position);
                    RaycastHit hit;
                    if (Physics.Raycast(ray, out hit))
                    {
                        //鼠标点击颜色球后开始游戏
                        if (canmoveto03)
                        {
                            //进入开始点击陀螺游戏
                            if (hit.transform.name == "top_cheng(Clone)" || hit.transform.name == "top_fen(Clone)" || hit.transform.name == "top_lan(Clone)" || hit.transform.name == "top_lv(Clone)")
                            {
                                BabySystem.EventCount("拟人土星-点陀螺开始游戏");
                                if (isfir)
                                {
                                    GameObject slide = Instantiate(Tipofslideobj);
                                    slide.transform.parent = GameObject.Find("Tool").transform;
                                    slide.transform.FindChild("finger").GetComponent<tipofpositionforscreen>().start = true; 
                                }
                                SetState(TUXING_STATE.XUANZHUAN);
                                StartCoroutine(MoveTopos(camerapoint03));
                                if (Tops[0] && Tops[1] && Tops[2] && Tops[3])
                                {
                                    StartCoroutine(TopMoveTopos(Tops[0].transform, top_cheng_Tarpos));
                                    StartCoroutine(TopMoveTopos(Tops[1].transform, top_fen_Tarpos));
                                    StartCoroutine(TopMoveTopos(Tops[2].transform, top_lan_Tarpos));
                                    StartCoroutine(TopMoveTopos(Tops[3].transform, top_lv_Tarpos));
                                    for (int i = 0; i < TopPrefab.Length; i++)
                                    {
                                        Tops[i].GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeRotation;
                                    }
                                }
                                for (int i = 0; i < 4; i++)
                                {
                                    Tops[i].GetComponent<TopControl>().star = true;
                                    Tops[i].GetComponent<TipofScale>().end = true;
                                }
                            }
                        }
                    }
                }
                break;
            case TUXING_STATE.XUANZHUAN:
                isRoll = true;

                // The y < 0 test stops a flagged star from being raised again once it is at or
                // above zero; each raise is 3 units.
                for (int i = 0; i < 4; i++)
                {
                    if (starshow[i])
                    {
                        if(star[i].transform.position.y<0){
                            star[i].transform.position += new Vector3(0, 3, 0);
                        
                        }
                    }
                }

                //游戏状态
                Ray rayB = new Ray(TopSelf.transform.position, Vector3.down);
                RaycastHit hitB;
                if (!Physics.Raycast(rayB, out hitB))
                {
                    TopSelf.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationZ;
                    if (!isPlaySound2)
                    {
                        StartCoroutine(LoadSounds("Fail", 0));
                    }
                }
                // flag stays true only when every entry is null, that is when all balls have been
                // destroyed. The Length check keeps an empty array from counting as a win.
                if (Tops!=null)
                {
                    bool flag = true;
                    for (int i = 0; i < Tops.Length; i++)
                    {
                        if (Tops[i] == null)
                        {
                            flag = flag && true;
                        }
                        else{
                            flag = false;
                        }
                    }
                    if (flag && Tops.Length!=0)
                    {
                        SetState(TUXING_STATE.RETURN);
                        isSuccess = flag;
                    }
                }

                break;
            // These lines run on every fixed step while in RETURN, so the camera move and Reshow
            // restart each step. Reshow's null check keeps the set of balls from being rebuilt
            // more than once.
            case TUXING_STATE.RETURN:
                StartCoroutine(MoveTopos(camerapoint02));
                TLongroung = false;
                StartCoroutine(Reshow());
                Tipslide1suc = 0;
                isre = true;
                isfir = false;
                // RETURN hands back to DAIJI once the queued Tu_Daiji clip is playing. Setting
                // Tops to null then lets Reshow rebuild the balls.
                if (GetComponent<Animation>().IsPlaying(AnimStr.ValueForKey("Tu_Daiji")))
                {
                    SetState(TUXING_STATE.DAIJI);
                    Tops = null;
                }

                //成功or失败
                if (isSuccess)
                {
                    isRoll = false;
                    // A top that fell below y = -1 turns a win into a loss on this step, and the
                    // fail branch runs on the next step.
                    if (TopSelf.transform.position.y < -1)
                    {
                        isSuccess = false;
                    }
                    else
                    {
                        // Body[0] is inactive only until SetBody(true) runs, so the celebration or
                        // fail clip fires once per round even though RETURN repeats.
                        if (!Body[0].activeSelf)
                        {
                            BabySystem.EventCount("拟人土星-取得胜利");
                            SetBody(true);
                            Fireworks.SetActive(true);

                            StartCoroutine(LoadVoice("FireWork", 0));
                            StartCoroutine(LoadVoice("Win", 0));
                            StartCoroutine(LoadSounds("Success", 0));
                            StartCoroutine(HideFireworks(8));

                            GetComponent<Animation>().CrossFade(AnimStr.ValueForKey("Tu_Success"));
                            // CompleteOthers queues Tu_Daiji to start after the current clip
                            // finishes, which is what later satisfies the IsPlaying check above.
                            GetComponent<Animation>().CrossFadeQueued(AnimStr.ValueForKey("Tu_Daiji"), 0.02f, QueueMode.CompleteOthers);
                        }
                    }
                }
                else
                {
                    isRoll = false;
                    if (!Body[0].activeSelf)
                    {
                        SetBody(true);
                        GetComponent<Animation>().CrossFade(AnimStr.ValueForKey("Tu_Fail"));
                        GetComponent<Animation>().CrossFadeQueued(AnimStr.ValueForKey("Tu_Daiji"), 0.02f, QueueMode.CompleteOthers);
                    }
                }
                break;
        }
    }

    void UpdateMiaoMode()
    {
        switch (MiaoMiaomode)
        {
            case 0:
                break;
            // MoveTo covers a fraction of the remaining distance each frame, so MiaoMiao slows as
            // it nears the point. Within 0.1 units it switches to mode 1, turns 180° about y and
            // starts the wait coroutine.
            case 2:
                MoveTo(MiaoMiao.transform, PointofMiaoMiao.position, 1);
                if (Mathf.Abs(Vector3.Distance(MiaoMiao.transform.position, PointofMiaoMiao.position)) < 0.1f)
                {
                    SetMiaoMiaoState(1);
                    MiaoMiao.transform.rotation = Quaternion.Euler(0, 180, 0);
                    StartCoroutine(TuXingXuanZhuan());
                }
                break;
            // Mode 3 blocks dragging for 5 seconds, then puts this object at the world origin and
            // sends MiaoMiao walking again in mode 2.
            case 3:
                time += Time.deltaTime;
                isRoll = false;
                if (time > 5)
                {
                    time = 0;
                    transform.position = new Vector3(0, 0, 0);
                    SetMiaoMiaoState(2);
                }
                break;
        }
    }

    /// <summary>
    /// Clamps TargetPoint's x and y into rect; z is left untouched.
    /// </summary>
    void CheckRange()
    {
        TargetPoint.x = Mathf.Clamp(TargetPoint.x, rect.xMin, rect.xMax);
        TargetPoint.y = Mathf.Clamp(TargetPoint.y, rect.yMin, rect.yMax);
    }

    /// <summary>
    /// True only for a single touch in its Began phase whose ray hits an object with the same name
    /// as obj; a hit also logs the start event.
    /// </summary>
    bool isTouched(Transform obj)
    {
        if (Input.touchCount == 1)
        {
            Ray ray = Camera.main.ScreenPointToRay(Input.GetTouch(0).position);
            RaycastHit hit;
            if (Input.GetTouch(0).phase==TouchPhase.Began && Physics.Raycast(ray, out hit))
            {
                if (hit.transform.name == obj.name)
                {
                    BabySystem.EventCount("拟人土星-点土星开始游戏");
                    return true; 
                }
            }
        }
        return false;
    }

    /// <summary>
    /// On release, a leftward swipe pushes this rigidbody left by 0.2 per pixel. For example, going
    /// from x = 300 to x = 200 gives dragSub = 100 and a force of 20; rightward swipes add nothing.
    /// </summary>
    void DragTouched()
    {
        if (Input.touchCount == 1)
        {
            switch (Input.GetTouch(0).phase)
            {
                case TouchPhase.Began:
                    BeginTouchPos = Input.GetTouch(0).position;
                    break;
                case TouchPhase.Ended:
                    float dragSub = BeginTouchPos.x - Input.GetTouch(0).position.x;
                    if (dragSub > 0)
                    {
                        gameObject.GetComponent<Rigidbody>().AddForce(Vector3.left * dragSub * 0.2f);
                    }
                    break;
            }
        }
    }

    /// <summary>
    /// Moves obj by a fraction v * Time.deltaTime of the remaining distance, so it approaches the
    /// target without a fixed arrival time.
    /// </summary>
    void MoveTo(Transform obj, Vector3 target, float v)
    {
        obj.position = Vector3.Lerp(obj.position, target, v * Time.deltaTime);
    }

    /// <summary>
    /// True while the clip is playing and below 90% of its normalized time; states use this to move
    /// on just before a clip ends.
    /// </summary>
    bool AnimationStillPlaying(string animationName)
    {
        return GetComponent<Animation>().IsPlaying(animationName) && GetComponent<Animation>()[animationName].normalizedTime < 0.9f;
    }


    IEnumerator TuXingXuanZhuan()
    {
        yield return new WaitForSeconds(3);
    }

    /// <summary>
    /// Shows or hides every Body object together with Shadow.
    /// </summary>
    void SetBody(bool b)
    {
        for (int i = 0; i < Body.Length; i++)
        {
            Body[i].SetActive(b);
        }
        Shadow.SetActive(b);
    }

    /// <summary>
    /// Spawns a hit effect on every physics step that a "Top"-tagged collider stays in contact. A
    /// relative speed above 2 picks the big effect, otherwise the small one, placed at the first
    /// contact point and parented here.
    /// </summary>
    void OnCollisionStay(Collision collision)
    {
        if (collision.transform.tag != "Top")
        {
            return;
        }
        if (collision.relativeVelocity.magnitude > 2)
        {
            TopHit = (GameObject)Instantiate(BigHitPre, collision.contacts[0].point, Quaternion.identity);
            TopHit.transform.parent = this.transform;
        }
        else
        {
            TopHit = (GameObject)Instantiate(SmallHitPre, collision.contacts[0].point, Quaternion.identity);
            TopHit.transform.parent = this.transform;
        }
    }

    IEnumerator HideFireworks(float sec)
    {
        yield return new WaitForSeconds(sec);
        Fireworks.SetActive(false);
    }

    //移动镜头
    IEnumerator MoveTopos(Transform tra)
    {
        float dis = 0;
        while (true)
        {
            Vector3 sourcePos = Camera.main.transform.position;
            Vector3 sourceRo = Camera.main.transform.eulerAngles;

            Vector3 destPos = tra.position;
            Vector3 destRo = tra.eulerAngles;

            Camera.main.transform.position = Vector3.Lerp(sourcePos, destPos, Mathf.SmoothStep(0f, 1f, dis));
            Camera.main.transform.eulerAngles = Vector3.Lerp(sourceRo, destRo, Mathf.SmoothStep(0f, 1f, dis));
            dis += Time.deltaTime / 5;
            // The loop ends when the pose before this frame's move is within 0.1 of tra; only
            // arrival at camerapoint02 enables canmoveto03.
            if (Vector3.Distance(sourcePos, destPos) < 0.1f && Vector3.Distance(sourceRo, destRo) < 0.1f)
            {
                if (tra.name == "camerapoint02")
                {
                    canmoveto03 = true;
                }
                break;
            }
            yield return 0;
        }
    }

    /// <summary>
    /// Uses the same easing as MoveTopos for one ball and sets TLongroung when that ball arrives.
    /// </summary>
    IEnumerator TopMoveTopos(Transform tra, Transform trapos)
    {
        float dis = 0;
        while (true)
        {
            Vector3 sourcePos = tra.transform.position;
            Vector3 destPos = trapos.position;
            tra.transform.position = Vector3.Lerp(sourcePos, destPos, Mathf.SmoothStep(0f, 1f, dis));
            dis += Time.deltaTime / 5;
            if (Vector3.Distance(sourcePos, destPos) < 0.1f)
            {
                TLongroung = true;
                break;
            }
            yield return 0;
        }
    }

    /// <summary>
    /// After 4 seconds, rebuilds four position-frozen balls only if Tops is still null, then sends
    /// raised stars back down by 3 and clears their flags.
    /// </summary>
    IEnumerator Reshow()
    {
        yield return new WaitForSeconds(4);
        if (Tops == null)
        {
            Tops = new GameObject[4];
            for (int i = 0; i < 4; i++)
            {
                Tops[i] = Instantiate(TopPrefab[i]);
                Tops[i].transform.parent = GameObject.Find("Tool").transform;
                Tops[i].GetComponent<Rigidbody>().constraints = Tops[i].GetComponent<Rigidbody>().constraints | RigidbodyConstraints.FreezePosition;
            }
            //控制小星星回到土星
            for (int i = 0; i < 4; i++)
            {
                if(star[i].transform.position.y>0){
                    star[i].transform.position -= new Vector3(0, 3, 0);
                    starshow[i] = false;
                }
            }
        }
    }

    /// <summary>
    /// The clip is dropped rather than queued when this object's AudioSource or the "DesSound"
    /// source is busy, or when "DesSound" is absent.
    /// </summary>
    IEnumerator LoadSounds(string name, float sec)
    {
        yield return new WaitForSeconds(sec);

        if (!GetComponent<AudioSource>().isPlaying)
        {
            GameObject BtnManager = GameObject.Find("DesSound");
            if (BtnManager != null && !BtnManager.GetComponent<AudioSource>().isPlaying)
            {
                GetComponent<AudioSource>().clip = sound.transform.FindChild(name).GetComponent<AudioSource>().clip;
                GetComponent<AudioSource>().Play();
                if (name == "Fail")
                {
                    isPlaySound2 = true;
                }
            }
        }
    }

    /// <summary>
    /// Plays the named child source of voice after sec seconds, unless it is already playing.
    /// </summary>
    public IEnumerator LoadVoice(string name, float sec)
    {
        yield return new WaitForSeconds(sec);
        if (!voice.transform.FindChild(name).GetComponent<AudioSource>().isPlaying)
        {
            voice.transform.FindChild(name).GetComponent<AudioSource>().Play();
        }
    }
    public void StopVoice(string name)
    {
        voice.transform.FindChild(name).GetComponent<AudioSource>().Stop();
    }

    /// <summary>
    /// Same stepwise Lerp as MoveTo, exposed publicly.
    /// </summary>
    public void FroceMoveto(Transform obj, Vector3 target, float v)
    {
        obj.position = Vector3.Lerp(obj.position, target, v * Time.deltaTime);
    }

    /// <summary>
    /// Logs the distance every frame. Beyond 3.7 units from Target, TopSelf is pulled back by a
    /// Time.deltaTime fraction of the gap per frame.
    /// </summary>
    public void CountTheDistance(){
        if (TopSelf!=null)
        {
            Debug.Log(Vector3.Distance(TopSelf.transform.position, Target.transform.position));
            if(Vector3.Distance(TopSelf.transform.position, Target.transform.position)>3.7f){
                TopSelf.transform.position = Vector3.Lerp(TopSelf.transform.position, Target.transform.position, Time.deltaTime);
            }
        }
    }

    /// <summary>
    /// Hitting the trigger with this exact name ends the round as a loss: RETURN is entered, every
    /// remaining ball is destroyed and Tops is cleared so Reshow rebuilds them.
    /// </summary>
    void OnTriggerEnter(Collider other)
    {
        if (other.transform.name == " DeadTop")
        {
            SetState(TUXING_STATE.RETURN);
            isSuccess = false;
            if (Tops != null)
            {
                for (int i = 0; i < Tops.Length; i++)
                {
                    if (Tops[i] != null)
                    {
                        Destroy(Tops[i]);
                    }
                }
            }
            Tops = null;
        }
    }
}

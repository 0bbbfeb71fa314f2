/*
 * Runs a character scene as a state machine. Awake creates the scene, keyboard and wand prefabs
 * under the "Tool" object and loads the audio holders. Start caches the companions, the piano and
 * the particle references, then enters FALLDOWN. Each frame, Update checks single-finger taps by
 * raycast, UpdateMode advances the character state held in mode, and UpdateMiaoMode advances a
 * separate integer state that lets the player drag the wand. SetState is the only writer of mode,
 * and it sets the animation, glow alpha and Jingzi visibility together. Sounds play through
 * coroutines that wait and then start a named child AudioSource.
 */
using UnityEngine;
using System.Collections;
/// <summary>
/// 拟人金星控制
/// </summary>
public class JinXingControl : MonoBehaviour
{
    /// <summary>
    /// Integer codes for the wand state. Update also compares DAIJI with (int)mode, so it skips the
    /// wand and piano tap checks only while mode's enum value is 0.
    /// </summary>
    const int DAIJI = 0;
    const int FLY = 1;
    const int TIAOWU = 2;
    /// <summary>
    /// Set in Awake, so the most recently awakened instance is the one other scripts reach.
    /// </summary>
    public static JinXingControl instance;
    /// <summary>
    /// TipofScale on the piano. The idle states set its start flag every frame, and wand mode sets
    /// its end flag.
    /// </summary>
    TipofScale Script;
    //摄像机移动位置从01到02
    public Transform camerapoint01;
    /// <summary>
    /// Destination of the camera glide started each time FALLDOWN0 is entered.
    /// </summary>
    public Transform camerapoint02;
    /// <summary>
    /// 钢琴的灯光开关
    /// </summary>
    public bool LightONOrOFF = false;
    /// <summary>
    /// Current character state. SetState writes it and UpdateMode switches on it.
    /// </summary>
    JINXING_STATE mode;
    /// <summary>
    /// 拟人的猫猫
    /// </summary>
    GameObject MiaoMiao;
    /// <summary>
    /// 拟人的琪琪
    /// </summary>
    GameObject QiQi;
    /// <summary>
    /// 动画文本
    /// </summary>
    StringUseObj AnimStr;
    /// <summary>
    /// Wand state: 0 waits for a piano tap, 1 lowers the wand and handles dragging, 2 does nothing.
    /// </summary>
    int Miaomode;
    /// <summary>
    /// 场景和钢琴
    /// </summary>
    public GameObject ScenePrefab;
    public GameObject KeyboardPrefab;
    /// <summary>
    /// 猫猫位置
    /// </summary>
    public Transform PointofMiao;
    /// <summary>
    /// 琪琪的位置
    /// </summary>
    public Transform PointofQiQi;
    /// <summary>
    /// 魔法杖最后到达的位置
    /// </summary>
    public GameObject mftoVenus;
    public Transform piano;
    public Transform Keyboard;
    public GameObject MoFaZhang;
    public GameObject Jingzi;
    #region 魔法杖有关的属性
    /// <summary>
    /// Wand position captured in Start. Drag mode aims 4 units below it, and a successful drop puts
    /// the wand back here.
    /// </summary>
    Vector3 MfZPosition;
    /// <summary>
    /// The Moved and Ended touch branches of wand mode act only while this is true.
    /// </summary>
    bool isMoveFaZhang;
    public GameObject MoFaZhangPrefab;
    /// <summary>
    /// Set by tapping the wand in Update. While true, MODE1 glides the wand toward mftoVenus.
    /// </summary>
    bool isMMF = false;
    #endregion
    #region 金星发光有关的性质
    public ParticleSystem Guang;
    #endregion
    #region 辐射光芒彩带
    public ParticleSystem Caidai;
    public GameObject Shadow;
    #endregion
    /// <summary>
    /// 钢琴的音节69~104
    /// </summary>
    public Vector2[] keyposition;

    public GameObject sound;
    public GameObject voice;
    PianoKey pkey;
    /// <summary>
    /// Per-state timers for MODE1, MODE2 and MODE3; each triggers a check every 3 seconds.
    /// </summary>
    float demotimeone;
    float demotimetwo;
    float demotimethree;
    /// <summary>
    /// delaytime paces the 5-second checks in FALLDOWN0; deltime paces the 0.5-second dance
    /// slowdown.
    /// </summary>
    float delaytime;
    float deltime;
    Color Secolor;
    /// <summary>
    /// Counts DANCE frames while Jin_Tiaowu0 plays. Only Start zeroes it, so the ribbon particles
    /// and the DanceLizi voice start only on the first such frame after Start.
    /// </summary>
    int num;
    /// <summary>
    /// Tap throttle: cleared on an accepted tap and set again by TimeClickLimit 0.1 s later.
    /// </summary>
    bool isClick = true;
    void Awake()
    {
        PlayerPrefs.SetString("Scene", "niren");
        instance = this;
        LightONOrOFF = false;
        // The resource path includes GlobalData.instance.cLanguage, so the voice prefab comes from
        // a per-language folder.
        sound = (GameObject)Instantiate(Resources.Load("AudioPrefabs/JinXing/" + GlobalData.instance.cLanguage + "/JinXing"));
        // The SuperStar and Piano clips are stored on child sources so LoadSounds and ShowPaino
        // can later copy them onto this object's AudioSource.
        sound.transform.FindChild("SuperStar").GetComponent<AudioSource>().clip = Talmenix.BabyModule.BabySound.LoadClip("JinXing/SuperStar");
        sound.transform.FindChild("Piano").GetComponent<AudioSource>().clip = Talmenix.BabyModule.BabySound.LoadClip("JinXing/Piano");
        //创建场景和钢琴
        Instantiate(ScenePrefab).transform.parent = GameObject.Find("Tool").transform;
        Keyboard = Instantiate(KeyboardPrefab).transform;
        Keyboard.transform.parent = GameObject.Find("Tool").transform;
        MoFaZhang = Instantiate(MoFaZhangPrefab);
        MoFaZhang.transform.parent = GameObject.Find("Tool").transform;
        BabySystem.EventCount("进入拟人金星");

    }
    // Use this for initialization
    void Start()
    {
        BabySystem.HideAdView();
        // QiMiaoControl.instance must already be set when Start runs.
        MiaoMiao = QiMiaoControl.instance.MIAOMIAO.gameObject;
        QiQi = QiMiaoControl.instance.QIQI.gameObject;
        //初始化脚本
        AnimStr = StringUseObj.instance;
        //初始化猫咪状态
        SetMiaoState(DAIJI);
        //初始化状态
        SetState(JINXING_STATE.FALLDOWN);
        //魔法杖的初始位置
        MfZPosition = MoFaZhang.transform.position;
        num = 0;
        delaytime = 0;
        demotimeone = 0;
        demotimetwo = 0;
        demotimethree = 0;
        //读取琴键
        piano = GameObject.Find("piano").transform;
        Script = (TipofScale)piano.transform.GetComponent("TipofScale");
        //取辐射粒子效果
        Caidai = GameObject.Find("xingguang").GetComponent<ParticleSystem>();
        Caidai.gameObject.SetActive(false);
        pkey = Keyboard.GetComponent<PianoKey>();
        //将音效放至出去独立运行
        voice.transform.parent = null;
        Jingzi.SetActive(false);
    }
    /// <summary>
    /// Reads the glow tint once, then per state sets the animation, mode and, for some states, the
    /// tint alpha while keeping RGB. FALLDOWN and DAIJI set alpha 0, MODE1 0.3, MODE2 0.6 and MODE3
    /// 0.9; the other states leave it as it is. Jingzi is shown only in DAIJI.
    /// </summary>
    void SetState(JINXING_STATE state)
    {
        //gameobject下的金星发光
        Color SeColor = Guang.GetComponent<Renderer>().material.GetColor("_TintColor");
        switch (state)
        {
            case JINXING_STATE.FALLDOWN:
                Jingzi.SetActive(false);
                StartCoroutine(LoadVoice("FallDown", 1.1f));
                GetComponent<Animation>().Play(AnimStr.ValueForKey("Jin_Diaoxia"));
                mode = JINXING_STATE.FALLDOWN;
                Guang.GetComponent<Renderer>().material.SetColor("_TintColor", new Color(SeColor.r, SeColor.g, SeColor.b, 0f));
                break;
            case JINXING_STATE.FALLDOWN0:
                Shadow.SetActive(true);
                BabySystem.ShowAdView(ADPosition.TOP_CENTER, true);
                Jingzi.SetActive(false);
                // The camera glides toward camerapoint02 over about 5 s each time this state is
                // entered.
                StartCoroutine(MoveTopos(camerapoint02));
                GetComponent<Animation>().CrossFade(AnimStr.ValueForKey("Jin_Huxi"));
                mode = JINXING_STATE.FALLDOWN0;
                break;
            case JINXING_STATE.DAIJI:
                Jingzi.SetActive(true);
                GetComponent<Animation>().CrossFade(AnimStr.ValueForKey("Jin_Daiji"));
                mode = JINXING_STATE.DAIJI;
                Guang.GetComponent<Renderer>().material.SetColor("_TintColor", new Color(SeColor.r, SeColor.g, SeColor.b, 0f));
                break;
            case JINXING_STATE.MODE1:
                BabySystem.EventCount("拟人金星-金星发光");
                Jingzi.SetActive(false);
                GetComponent<Animation>().CrossFade(AnimStr.ValueForKey("Jin_Zixin0"));
                mode = JINXING_STATE.MODE1;
                Guang.GetComponent<Renderer>().material.SetColor("_TintColor", new Color(SeColor.r, SeColor.g, SeColor.b, 0.3f));
                break;
            case JINXING_STATE.MODE2:
                Jingzi.SetActive(false);
                GetComponent<Animation>().CrossFade(AnimStr.ValueForKey("Jin_Kaixin0"));
                mode = JINXING_STATE.MODE2;
                Guang.GetComponent<Renderer>().material.SetColor("_TintColor", new Color(SeColor.r, SeColor.g, SeColor.b, 0.6f));
                break;
            case JINXING_STATE.MODE3:
                Jingzi.SetActive(false);
                GetComponent<Animation>().CrossFade(AnimStr.ValueForKey("Jin_Zilian0"));
                mode = JINXING_STATE.MODE3;
                Guang.GetComponent<Renderer>().material.SetColor("_TintColor", new Color(SeColor.r, SeColor.g, SeColor.b, 0.9f));
                break;
            case JINXING_STATE.DANCE:
                BabySystem.EventCount("拟人金星-琴键");
                Jingzi.SetActive(false);
                // Music starts after 2.5 s and the voice after 0.6 s. Jin_Tiaowu0 is queued to
                // start once the other clips finish, and UpdateMode's DANCE branch waits for it.
                StartCoroutine(LoadSounds("SuperStar", 2.5f));
                StartCoroutine(LoadVoice("DanceBegin", 0.6f));
                GetComponent<Animation>().CrossFade(AnimStr.ValueForKey("Jin_Tiaowu"));
                GetComponent<Animation>().CrossFadeQueued(AnimStr.ValueForKey("Jin_Tiaowu0"), 0, QueueMode.CompleteOthers);
                mode = JINXING_STATE.DANCE;
                break;
            case JINXING_STATE.XIUXIAN:
                Jingzi.SetActive(false);
                GetComponent<Animation>().CrossFade(AnimStr.ValueForKey("Jin_Xiuxian"));
                mode = JINXING_STATE.XIUXIAN;
                break;
            default:
                break;
        }
    }
    /// <summary>
    /// Values other than 0, 1 and 2 leave Miaomode unchanged. Case 1 also queues three voices,
    /// delayed 0.5 s, 0 s and 0.5 s.
    /// </summary>
    void SetMiaoState(int state)
    {
        switch (state)
        {
            case 0:
                Miaomode = 0;
                break;
            case 1:
                BabySystem.EventCount("拟人金星-钢琴");
                StartCoroutine(LoadVoice("MFBShow",0.5f));
                StartCoroutine(LoadVoice("LightDown",0));
                StartCoroutine(LoadVoice("MagicDown", 0.5f));
                Miaomode = 1;
                break;
            case 2:
                Miaomode = 2;
                break;
        }
    }
    void Update()
    {
        //不处于决定状态进行交互
        if ((int)mode != DAIJI)
        {
            //如果触摸到了金星，则开始转换状态
            if (isTouched(MoFaZhang.transform))
            {
                //换模式
                // 播放魔法杖音乐
                isMMF = true;
                StartCoroutine(LoadVoice("MagicGoToHand",0.0f));
                SetState(JINXING_STATE.MODE1);
            }
            if (isTouched(piano))
            {
                LightONOrOFF = true;
            }
        }
        // All three methods read the same touch in this frame, so one piano tap can be handled by
        // several of them.
        UpdateMode();
        UpdateMiaoMode();
    }

    void UpdateMode()
    {
        switch (mode)
        {

            case JINXING_STATE.FALLDOWN:
                //如果落地动画结束了，决定是回再在呼吸，还是跳入待机
                if (AnimationStillPlaying(AnimStr.ValueForKey("Jin_Diaoxia")) == false)
                {
                    SetState(JINXING_STATE.FALLDOWN0);
                }
                break;
            case JINXING_STATE.FALLDOWN0:
                Script.start = true;
                //接收到了触摸信号,炫技
                if (isTouched(piano))
                {
                    SetMiaoState(1);
                    LightONOrOFF = true;
                }
                if (isTouched(this.transform))
                {
                    SetState(JINXING_STATE.MODE1);
                }
                // Every 5 s, if the breathing clip is near its end, a coin flip picks an idle
                // variant. For example, v = 0.3 gives DAIJI with voices at 0.5 s and 1.5 s, and v
                // = 0.7 gives XIUXIAN. The timer resets either way, so the next try comes 5 s
                // later.
                delaytime += Time.deltaTime;
                if (delaytime > 5f)
                {
                    //如果呼吸动画结束了，决定是回再在呼吸，还是跳入待机
                    if (AnimationStillPlaying(AnimStr.ValueForKey("Jin_Huxi")) == false)
                    {
                        float v = UnityEngine.Random.Range(0.0f, 1.0f);
                        if (v < 0.5)
                        {
                            SetState(JINXING_STATE.DAIJI);
                            StartCoroutine(LoadVoice("Daiji1",0.5f));
                            StartCoroutine(LoadVoice("Daiji2", 1.5f));
                        }
                        else
                        {
                            SetState(JINXING_STATE.XIUXIAN);
                            StartCoroutine(LoadVoice("Sport",0));
                        }
                    }
                    delaytime = 0;
                }
                break;
            case JINXING_STATE.DAIJI:
                //接收到了触摸信号,炫技
                if (isTouched(this.transform))
                {
                    SetState(JINXING_STATE.MODE1);
                }
                Script.start = true;
                if (isTouched(piano))
                {
                    SetMiaoState(1);
                    LightONOrOFF = true;
                }
                // When the idle clip ends the character returns to FALLDOWN0, which loops it
                // between breathing and the idle variants.
                if (AnimationStillPlaying(AnimStr.ValueForKey("Jin_Daiji")) == false)
                {
                    SetState(JINXING_STATE.FALLDOWN0);
                }
                break;
            case JINXING_STATE.XIUXIAN:
                //接收到了触摸信号,炫技
                if (isTouched(this.transform))
                {
                    SetState(JINXING_STATE.MODE1);
                }
                Script.start = true;
                if (isTouched(piano))
                {
                    SetMiaoState(1);
                    LightONOrOFF = true;
                }
                if (AnimationStillPlaying(AnimStr.ValueForKey("Jin_Xiuxian")) == false)
                {
                    SetState(JINXING_STATE.FALLDOWN0);
                }
                break;
            case JINXING_STATE.MODE1:
                if (isTouched(piano))
                {
                    SetMiaoState(1);
                    LightONOrOFF = true;
                }
                // A tap on the body steps through MODE1, MODE2 and MODE3 and back to FALLDOWN0.
                // Each step waits at least 3 s, and if the clip is still running the timer
                // restarts for another 3 s.
                demotimeone += Time.deltaTime;
                if (demotimeone > 3f)
                {
                    if (AnimationStillPlaying(AnimStr.ValueForKey("Jin_Zixin0")) == false)
                    {
                        SetState(JINXING_STATE.MODE2);
                    }
                    demotimeone = 0f;
                }
                if (isMMF == true)
                {
                    // A lerp factor of deltaTime moves the wand a fraction of the remaining gap
                    // each frame, about 1/60 at 60 fps, so it slows as it nears. Within 5 units it
                    // snaps, hides, and DANCE starts in the same frame.
                    MoFaZhang.transform.position = Vector3.Lerp(MoFaZhang.transform.position, mftoVenus.transform.position, Time.deltaTime);
                    if (Mathf.Abs(Vector3.Distance(MoFaZhang.transform.position, mftoVenus.transform.position)) < 5f)
                    {
                        MoFaZhang.transform.position = mftoVenus.transform.position;
                        BabySystem.EventCount("拟人金星-权杖");
                        MoFaZhang.active = false;
                    }
                    if (MoFaZhang.active == false)
                    {
                        SetState(JINXING_STATE.DANCE);
                    }
                }
                break;
            case JINXING_STATE.MODE2:
                // Once the first clip is nearly done the character crossfades to its loop clip,
                // and the 3-second check then waits on that clip.
                if (AnimationStillPlaying(AnimStr.ValueForKey("Jin_Kaixin0")) == false)
                {
                    GetComponent<Animation>().CrossFade(AnimStr.ValueForKey("Jin_Kaixin1"));
                }
                if (isTouched(piano))
                {
                    SetMiaoState(1);
                    LightONOrOFF = true;
                }
                demotimetwo += Time.deltaTime;
                if (demotimetwo > 3)
                {
                    if (AnimationStillPlaying(AnimStr.ValueForKey("Jin_Kaixin1")) == false)
                    {
                        SetState(JINXING_STATE.MODE3);
                    }
                    demotimetwo = 0f;
                }
                break;
            case JINXING_STATE.MODE3:
                if (AnimationStillPlaying(AnimStr.ValueForKey("Jin_Zilian0")) == false)
                {
                    GetComponent<Animation>().CrossFade(AnimStr.ValueForKey("Jin_Zilian1"));
                }
                if (isTouched(piano))
                {
                    SetMiaoState(1);
                    LightONOrOFF = true;
                }
                demotimethree += Time.deltaTime;
                if (demotimethree > 3)
                {
                    if (AnimationStillPlaying(AnimStr.ValueForKey("Jin_Zilian1")) == false)
                    {
                        SetState(JINXING_STATE.FALLDOWN0);
                    }
                    demotimethree = 0f;
                }
                break;
            case JINXING_STATE.DANCE:
                // While the queued clip plays, deltime lowers its speed by 0.2 every 0.5 s, with a
                // floor of 0.8. Example: 1.0 becomes 0.8, then the next step to 0.6 is clamped
                // back to 0.8. SpeedUpDance raises the speed, and this pulls it back down.
                if (GetComponent<Animation>().IsPlaying(AnimStr.ValueForKey("Jin_Tiaowu0")) == true)
                {
                    if (num == 0)
                    {
                        Caidai.gameObject.SetActive(true);
                        StartCoroutine(LoadVoice("DanceLizi", 0));
                    }
                    num++;
                    if (Caidai.gameObject.activeSelf == true)
                    {
                        deltime += Time.deltaTime;
                        //每隔0.5秒动漫速度开始变慢，直至摄像机位置变为入场的位置
                        if (deltime > 0.5f)
                        {
                            GetComponent<Animation>()[AnimStr.ValueForKey("Jin_Tiaowu0")].speed -= 0.2f;
                            if (GetComponent<Animation>()[AnimStr.ValueForKey("Jin_Tiaowu0")].speed < 0.8f)
                            {
                                GetComponent<Animation>()[AnimStr.ValueForKey("Jin_Tiaowu0")].speed = 0.8f;
                                GetComponent<Animation>().CrossFade(AnimStr.ValueForKey("Jin_Tiaowu0"));
                            }

                            deltime = 0;
                        }
                    }
                }
                // Runs every DANCE frame, easing the keyboard in and switching to piano audio when
                // it arrives.
                ShowPaino();
                // Each throttled tap on the body adds 0.1 to the glow alpha. If the sum would pass
                // 1, alpha is first lowered by 0.1, so 0.95 goes to 0.85 and is written back as
                // 0.95.
                if (isTouched(this.transform))
                {
                    if (isClick)
                    {
                        isClick = false;
                        StartCoroutine(TimeClickLimit());
                        Color Nowcolor = Guang.GetComponent<Renderer>().material.GetColor("_TintColor");
                        if (Nowcolor.a + 0.1f > 1)
                        {
                            Nowcolor.a -= 0.1f;
                        }
                        Guang.GetComponent<Renderer>().material.SetColor("_TintColor", new Color(Nowcolor.r, Nowcolor.g, Nowcolor.b, Nowcolor.a + 0.1f));
                    }

                }
                break;
            default:
                break;
        }
    }
    void UpdateMiaoMode()
    {
        switch (Miaomode)
        {
            case 0:
                if (isTouched(piano))
                {
                    SetMiaoState(1);
                    //标识钢琴可以弹了
                    LightONOrOFF = true;
                }
                break;
            case 1:
                // Sets the end flag every frame and lowers the wand toward 4 units below its spawn
                // point. Touches are handled only once the wand is within 0.2 of that point.
                Script.end = true;
                MoFaZhang.transform.position = Vector3.Lerp(MoFaZhang.transform.position, MfZPosition - new Vector3(0, 4, 0), Time.deltaTime);
                if (Mathf.Abs(Vector3.Distance(MoFaZhang.transform.position, MfZPosition - new Vector3(0, 4, 0))) < 0.2f)
                {
                    //当魔法杖缓慢移动到这个位置时,鼠标的坐标系转换为点击炫技
                    if (Input.touchCount == 1)
                    {
                        //获取手指位置射线
                        TouchPhase tp = Input.GetTouch(0).phase;
                        Touch touch = Input.GetTouch(0);
                        Ray ray = Camera.main.ScreenPointToRay(Input.GetTouch(0).position);
                        switch (tp)
                        {
                            //Began
                            case TouchPhase.Began:
                                // Any raycast hit here arms the 0.1 s throttle.
                                RaycastHit MIt;
                                if (Physics.Raycast(ray, out MIt))
                                {
                                    if (isClick)
                                    {
                                        isClick = false;
                                        StartCoroutine(TimeClickLimit());
                                    }
                                }
                                break;
                            //Moved
                            case TouchPhase.Moved:
                                if (isMoveFaZhang)
                                {
                                    // Keeps the wand's current screen depth so it follows the
                                    // finger in a plane facing the camera.
                                    Vector3 orPos = Camera.main.WorldToScreenPoint(MoFaZhang.transform.position);
                                    MoFaZhang.transform.position = Camera.main.ScreenToWorldPoint(new Vector3(touch.position.x, touch.position.y, orPos.z));
                                }
                                break;
                            //Ended
                            case TouchPhase.Ended:
                                if (isMoveFaZhang)
                                {
                                    //如果点击到金星上，状态进入DANCE，否则不变
                                    if (Physics.Raycast(ray, out MIt))
                                    {
                                        if (MIt.transform.name == this.transform.name)
                                        {
                                            MoFaZhang.transform.position = MfZPosition;
                                            SetState(JINXING_STATE.DANCE);
                                        }
                                        else
                                        {
                                            QiMiaoControl.instance.MiaoFaZhang.SetActive(true);
                                            MoFaZhang.SetActive(false);
                                        }
                                        
                                    }
                                    else
                                    {
                                        QiMiaoControl.instance.MiaoFaZhang.SetActive(true);
                                        MoFaZhang.SetActive(false);
                                    }
                                    isMoveFaZhang = false;
                                }
                                break;
                            default:
                                break;
                        }
                    }
                }
                break;
            case 2:

                break;
        }
    }
    void OnDestroy()
    {
    }
    /// <summary>
    /// 调用示例isTouched(monkey.transform)非常长，只有点击monkey区域才会有用
    /// </summary>
    /// <param name="obj"></param>
    /// <returns></returns>
    bool isTouched(Transform obj)
    {
        if (Input.touchCount == 1)
        {
            //获取手指位置射线
            Ray ray = Camera.main.ScreenPointToRay(Input.GetTouch(0).position);
            RaycastHit hit;
            if (Input.GetTouch(0).phase == TouchPhase.Began)
            {
                if (Physics.Raycast(ray, out hit))
                {
                    if (hit.transform.name == obj.name)
                    {
                        return true;
                    }
                }
            }
        }
        return false;
    }
    bool AnimationStillPlaying(string animationName)
    {
        // For example, a clip at normalizedTime 0.95 counts as finished even while it is still
        // playing.
        return GetComponent<Animation>().IsPlaying(animationName) && GetComponent<Animation>()[animationName].normalizedTime < 0.9f;
    }
    void MoveTo(Transform obj, Vector3 target, float v)
    {
        // The factor v * deltaTime moves obj by that fraction of the remaining gap; with v = 0.5
        // at 60 fps that is about 0.8 % per frame.
        obj.position = Vector3.Lerp(obj.position, target, v * Time.deltaTime);
    }


    /// <summary>
    /// Adds 0.1 only while speed is at most 3, so the highest it reaches is about 3.1, for example
    /// from 3.0 to 3.1.
    /// </summary>
    public void SpeedUpDance()
    {
        if (GetComponent<Animation>()[AnimStr.ValueForKey("Jin_Tiaowu0")].speed <= 3f)
        {
            GetComponent<Animation>()[AnimStr.ValueForKey("Jin_Tiaowu0")].speed += 0.1f;
            GetComponent<Animation>().CrossFade(AnimStr.ValueForKey("Jin_Tiaowu0"));
        }
    }
    /// <summary>
    /// 将摄像机缓缓移动到制定区域
    /// </summary>
    /// <returns></returns>
    IEnumerator MoveTopos(Transform tra)
    {
        // i grows by deltaTime/5, so SmoothStep reaches 1 after about 5 s. Each frame the lerp
        // starts from the camera's current pose, so the camera closes in on the target. The loop
        // exits on the first frame the pose is within 0.1 in both position and angles.
        float i = 0;
        while (true)
        {
            Vector3 sourcePos = Camera.main.transform.position;
            Vector3 sourceRo = Camera.main.transform.eulerAngles;
            Vector3 destPos = tra.position;
            Vector3 destRo = tra.eulerAngles;
            Camera.main.transform.position = Vector3.Lerp(sourcePos, destPos, Mathf.SmoothStep(0, 1, i));
            Camera.main.transform.eulerAngles = Vector3.Lerp(sourceRo, destRo, Mathf.SmoothStep(0, 1, i));
            i += Time.deltaTime / 5f;
            if (Vector3.Distance(sourcePos, destPos) < 0.1f && Vector3.Distance(sourceRo, destRo) < 0.1f)
            {
                break;
            }
            else
                yield return 0;
        }
    }

    #region 音效相关

    IEnumerator LoadSounds(string name, float sec)
    {
        // After the delay, the clip is copied and played only if this source is idle and an object
        // named "DesSound" exists with an idle source; otherwise nothing plays.
        yield return new WaitForSeconds(sec);
        if (GetComponent<AudioSource>().isPlaying == false)
        {
            GameObject BtnManager = GameObject.Find("DesSound");
            if (BtnManager != null && BtnManager.GetComponent<AudioSource>().isPlaying == false)
            {
                GetComponent<AudioSource>().clip = sound.transform.FindChild(name).GetComponent<AudioSource>().clip;
                GetComponent<AudioSource>().Play();
            }

        }
    }


    /// <summary>
    /// 钢琴出现
    /// </summary>
    void ShowPaino()
    {
        // Eases the keyboard toward a fixed world position. Within 0.1 it switches this source to
        // the Piano clip, and the clip comparison keeps it from restarting every frame.
        MoveTo(Keyboard.transform, new Vector3(-0.1199366f, 2.849445f, -12.56102f), 0.5f);
        //钢琴弹到指定位置之后，播放钢琴音效
        if (Mathf.Abs(Vector3.Distance(Keyboard.transform.position, new Vector3(-0.1199366f, 2.849445f, -12.56102f))) < 0.1f)
        {
            if (GetComponent<AudioSource>().clip != sound.transform.FindChild("Piano").GetComponent<AudioSource>().clip)
            {
                GetComponent<AudioSource>().clip = sound.transform.FindChild("Piano").GetComponent<AudioSource>().clip;
                GetComponent<AudioSource>().Play();
            }
        }
    }

/// <summary>
/// 播放自定义音效
/// </summary>
/// <param name="name"></param>
/// <param name="sec"></param>
/// <returns></returns>
    public IEnumerator LoadVoice(string name, float sec)
    {
        // After the delay, plays the named child of voice unless that child is already playing.
        yield return new WaitForSeconds(sec);
        if (voice.transform.FindChild(name).GetComponent<AudioSource>().isPlaying == false)
        {
            voice.transform.FindChild(name).GetComponent<AudioSource>().Play();
        }
    }
    /// <summary>
    /// 停止自定义音效
    /// </summary>
    /// <param name="name"></param>
    public void StopVoice(string name)
    {
        voice.transform.FindChild(name).GetComponent<AudioSource>().Stop();
    }

    #endregion

    #region 巧记方法

    /// <summary>
    /// Re-enables taps 0.1 s after one is accepted.
    /// </summary>
    IEnumerator TimeClickLimit()
    {
        yield return new WaitForSeconds(0.1f);
        isClick = true;
    }

    #endregion
}

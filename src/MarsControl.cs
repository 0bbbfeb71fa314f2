/*
 * Runs a tap-driven state machine for a Mars character. Awake loads the language-specific audio
 * prefab, spawns the scene and rover under "Tool" and frees the camera points. Start enters
 * FALLDOWN. SetState runs each state's entry actions and stores `mode`, and UpdateMode polls
 * `mode` every frame to advance: FALLDOWN, then FALLDOWN0, then DAIJI as clips finish. In DAIJI, a
 * tap on this object goes through HUDONG and BIANSHEN to FENG, and a tap on the rover goes to CAR.
 * FENG and CAR do nothing per frame, so leaving them takes an outside call to the public SetState.
 */
using UnityEngine;
using System.Collections;

public class MarsControl : MonoBehaviour
{

    /// <summary>
    /// Assigned in Awake, so a second instance would overwrite the first.
    /// </summary>
    public static MarsControl instance;

    public Transform camerapoint01;
    public Transform camerapoint02;
    public Transform camerapoint03;
    /// <summary>
    /// Cleared on every DAIJI entry and set by MoveTopos only on reaching camerapoint02.
    /// </summary>
    bool canmoveto03;
    /// <summary>
    /// The point the camera is on its way to; a move toward any other point stops.
    /// </summary>
    Transform CameraTarget;
    StringUseObj AnimStr;
    /// <summary>
    /// Tap debounce shared by UpdateMode and isTouched. A Began touch clears it and TimeClickLimit
    /// restores it 0.1 s later, so a second tap inside that window is ignored.
    /// </summary>
    bool isClick = true;
    Transform QiQi;
    public GameObject ScenePrefab;
    public GameObject CarPrefab;
    TipofScale Script;
    public GameObject StonePrefab;
    public Transform PointofQiQi;
    public GameObject MarsCar;
    public GameObject BianShenFx;
    public GameObject[] Body;
    public GameObject yanhua;
    public GameObject Shadow;
    /// <summary>
    /// Seconds spent idling in DAIJI toward the next 5 s idle-animation switch. It is not reset on
    /// entering DAIJI, so time left over carries across visits.
    /// </summary>
    float deltime;
    public GameObject sound;
    public GameObject voice;
    /// <summary>
    /// Restored on entering DAIJI, since CAR moves this object to (1000, 1000, 1000).
    /// </summary>
    Vector3 OriginPos;
    GameObject Dust;
    GameObject Stone;
    int WindMode;
    /// <summary>
    /// Read by UpdateMode each frame. Every SetState branch writes it, while an unhandled state
    /// leaves it unchanged.
    /// </summary>
    public MARS_STATE mode;

    void Awake()
    {
        PlayerPrefs.SetString("Scene", "niren");
        BabySystem.EventCount("进入拟人火星");
        instance = this;
        // The prefab path includes GlobalData.instance.cLanguage, so each language value needs its
        // own resource folder.
        sound = (GameObject)GameObject.Instantiate(Resources.Load("AudioPrefabs/HuoXing/" + GlobalData.instance.cLanguage + "/HuoXing"));
        // FindChild returns null for a missing child, so the audio prefab must contain children
        // named CarBegin and Sneeze.
        sound.transform.FindChild("CarBegin").GetComponent<AudioSource>().clip = Talmenix.BabyModule.BabySound.LoadClip("HuoXing/CarBegin");
        sound.transform.FindChild("Sneeze").GetComponent<AudioSource>().clip = Talmenix.BabyModule.BabySound.LoadClip("HuoXing/Sneeze");
        // A "Tool" object must already exist when Awake runs, because the scene, the rover and
        // every stone are parented to it.
        GameObject.Instantiate(ScenePrefab).transform.parent = GameObject.Find("Tool").transform;

        MarsCar = GameObject.Instantiate(CarPrefab);
        Script = (TipofScale)MarsCar.transform.GetComponent("TipofScale");
        MarsCar.transform.parent = GameObject.Find("Tool").transform;
        // Unparenting keeps the camera points fixed in the world when this object is moved away in
        // CAR and back in DAIJI.
        transform.FindChild("camerapoint01").parent = null;
        transform.FindChild("camerapoint02").parent = null;
        transform.FindChild("camerapoint03").parent = null;

    }
    // Use this for initialization
    void Start()
    {
        BabySystem.HideAdView();
        // Taken in Start, so it is the pose left after Awake and any scene setup.
        OriginPos = transform.position;
        AnimStr = StringUseObj.instance;
        SetState(MARS_STATE.FALLDOWN);
        // Requires QiMiaoControl.instance to be set before this Start runs.
        QiQi = QiMiaoControl.instance.QIQI;
        WindMode = 0;
        deltime = 0;
        yanhua = GameObject.Find("yanhua").gameObject;
        yanhua.SetActive(false);
        Dust = GameObject.Find("DustCollider");
        

        // `voice` must be assigned in the Inspector. Detaching it stops it from following this
        // object's jump in CAR.
        voice.transform.parent = null;
    }

    

    /// <summary>
    /// Performs entry actions only, so calling it again for the same state replays them and stacks
    /// another set of coroutines.
    /// </summary>
    public void SetState(MARS_STATE state)
    {
        switch (state)
        {

            case MARS_STATE.FALLDOWN:
                GetComponent<Animation>().Play(AnimStr.ValueForKey("Mars_Diaoxia"));
                mode = MARS_STATE.FALLDOWN;
                break;

            case MARS_STATE.FALLDOWN0:
                StartCoroutine(LoadVoice("FallDown",2.9f));
                GetComponent<Animation>().Play(AnimStr.ValueForKey("Mars_Diaoxia1"));
                mode = MARS_STATE.FALLDOWN0;
                break;

            case MARS_STATE.DAIJI:
                // Setting CameraTarget before starting MoveTopos ends any move still heading to
                // camerapoint03. canmoveto03 is cleared first, so rover taps stay blocked until
                // arrival.
                BabySystem.ShowAdView(ADPosition.TOP_CENTER, true);
                StopVoice("Tornado");
                SetBody(true);
                BianShenFx.SetActive(false);
                canmoveto03 = false;
                CameraTarget = camerapoint02;
                StartCoroutine(MoveTopos(camerapoint02));
                this.transform.position = OriginPos;
                GetComponent<Animation>().CrossFade(AnimStr.ValueForKey("Mars_Daiji"));
                mode = MARS_STATE.DAIJI;
                // Removes the stone spawned by FENG.
                if (Stone != null)
                {
                    Destroy(Stone);
                    Stone = null;
                }

                MarsCar.SetActive(true);
                // The rover is re-activated above, then its TipofScale is fetched again and
                // re-armed.
                Script = (TipofScale)MarsCar.transform.GetComponent("TipofScale");
                Script.once = true;
                Script.start = true;
                // Hides the button that FENG and CAR show.
                EndGameCrol.instance.HideEngBtn();
                break;

            case MARS_STATE.HUDONG:
                // The coroutines fire at 0.5, 1.4, 3 and 4 s, and the effect appears at 2.5 s.
                // They keep running whatever state follows.
                StartCoroutine(LoadVoice("Dianji1", 0.5f));
                StartCoroutine(LoadVoice("Dianji2", 3f));
                StartCoroutine(LoadVoice("Dianji3", 4f));
                StartCoroutine(LoadVoice("Magic",1.4f));
                StartCoroutine(LoadBianShen(2.5f));
                GetComponent<Animation>().CrossFade(AnimStr.ValueForKey("Mars_Clickhudong"));
                mode = MARS_STATE.HUDONG;
                break;

            case MARS_STATE.BIANSHEN:
            {
                    BabySystem.EventCount("拟人火星-火星沙尘暴");
                    FXManager.instance.SetActive(FXTYPE.XUANFENG, true);
                    FXManager.instance.SetActive(FXTYPE.FENG, true);
                    WindMode = 1;
                    LongJuanFengControl.instance.SetMode(WindMode);
                    mode = MARS_STATE.BIANSHEN;
                }
                break;

            case MARS_STATE.FENG:
                // Plays at once. The DAIJI entry stops it.
                StartCoroutine(LoadVoice("Tornado", 0.0f));
                EndGameCrol.instance.ShowEngBtn();
                SetBody(false);
                mode = MARS_STATE.FENG;
                // Stone keeps only the latest instance, and DAIJI destroys that one.
                Stone = GameObject.Instantiate(StonePrefab);
                Stone.transform.parent = GameObject.Find("Tool").transform;
                break;

            case MARS_STATE.CAR:
                BabySystem.EventCount("拟人火星-探测器");
                BabySystem.HideAdView();
                EndGameCrol.instance.ShowEngBtn();
                MarsCar.GetComponent<MarsCarCrol>().StartCar();
                // Moves the character far away instead of deactivating it, and DAIJI restores
                // OriginPos.
                transform.position = new Vector3(1000f,1000f,1000f);
                CameraTarget = camerapoint03;
                StartCoroutine(MoveTopos(camerapoint03));
                GetComponent<Animation>().CrossFade(AnimStr.ValueForKey("Mars_Daiji"));
                mode = MARS_STATE.CAR;
                break;
            default:
                break;
        }
    }

    // Update is called once per frame
    void Update()
    {
        UpdateMode();
    }

    /// <summary>
    /// Each state waits on its clip here and then calls SetState for the next state.
    /// </summary>
    void UpdateMode()
    {
        switch (mode)
        {
            case MARS_STATE.FALLDOWN:
                // AnimationStillPlaying turns false at 90% of the clip, so FALLDOWN hands over
                // early. FALLDOWN0 instead waits for its clip to stop entirely.
                if (!AnimationStillPlaying(AnimStr.ValueForKey("Mars_Diaoxia")))
                {
                    SetState(MARS_STATE.FALLDOWN0);
                }
                break;

            case MARS_STATE.FALLDOWN0:
                if (!GetComponent<Animation>().IsPlaying(AnimStr.ValueForKey("Mars_Diaoxia1")))
                {
                    SetState(MARS_STATE.DAIJI);
                }
                break;

            case MARS_STATE.DAIJI:
                // canmoveto03 turns true only once the camera has reached camerapoint02, which the
                // DAIJI entry moves it to, so rover taps are ignored until then.

                if (Input.touchCount == 1)
                {


                    Ray TouchPoint = Camera.main.ScreenPointToRay(Input.GetTouch(0).position);

                    // The raycast only runs on the first frame of a single touch and while the
                    // debounce allows it.
                    if (Input.GetTouch(0).phase == TouchPhase.Began && isClick)
                    {
                        isClick = false;
                        StartCoroutine("TimeClickLimit");
                        RaycastHit Click;
                        if (Physics.Raycast(TouchPoint, out Click))
                        {

                            Transform ClickTra = Click.transform;

                            // Hits are compared by name, so any collider sharing this object's
                            // name also starts HUDONG.
                            if (ClickTra.name == transform.name)
                            {
                                SetState(MARS_STATE.HUDONG);
                            }
                            else if (ClickTra.name == MarsCar.name && canmoveto03)
                            {
                                StartCoroutine(LoadSounds("CarBegin",0));
                                SetState(MARS_STATE.CAR);
                                // Set after SetState(CAR), on the TipofScale re-armed during
                                // DAIJI.
                                Script.end = true;
                            }
                        }
                    }
                }

                deltime += Time.deltaTime;
                // Idle rotation: Xiuxian becomes Xiuxian1 with a sneeze 0.5 s later, Daiji becomes
                // Xiuxian, and anything else returns to Daiji. Example: after entering at deltime
                // 0, the switch from Daiji to Xiuxian happens at about 5 s; at about 10 s the clip
                // becomes Xiuxian1 if Xiuxian is still playing, or Daiji otherwise.
                if (deltime > 5)
                {
                    if (GetComponent<Animation>().IsPlaying(AnimStr.ValueForKey("Mars_Xiuxian")))
                    {
                        // PlayNow with a 0.01 s fade replaces the current clip almost immediately
                        // instead of waiting for it to end.
                        GetComponent<Animation>().CrossFadeQueued(AnimStr.ValueForKey("Mars_Xiuxian1"), 0.01f, QueueMode.PlayNow);
                        StartCoroutine(LoadSounds("Sneeze",0.5f));
                    }
                    else if (GetComponent<Animation>().IsPlaying(AnimStr.ValueForKey("Mars_Daiji")))
                    {
                        GetComponent<Animation>().CrossFadeQueued(AnimStr.ValueForKey("Mars_Xiuxian"), 0.01f, QueueMode.PlayNow);
                    }
                    else
                    {
                        GetComponent<Animation>().CrossFadeQueued(AnimStr.ValueForKey("Mars_Daiji"), 0.01f, QueueMode.PlayNow);
                    }
                    deltime = 0;
                }
                break;

            case MARS_STATE.BIANSHEN:
                // If Mars_Bianshen is not playing, this is false at once and FENG follows on the
                // next frame.
                if (!AnimationStillPlaying(AnimStr.ValueForKey("Mars_Bianshen"), this.gameObject))
                {
                    SetState(MARS_STATE.FENG);
                    // Hidden for the wind phase, then re-activated by the DAIJI entry.
                    MarsCar.SetActive(false);
                }
                break;

            case MARS_STATE.HUDONG:
                if (!AnimationStillPlaying(AnimStr.ValueForKey("Mars_Clickhudong"), this.gameObject))
                {
                    SetState(MARS_STATE.BIANSHEN);
                }
                break;

            case MARS_STATE.FENG:
                break;
         
            case MARS_STATE.CAR:
                break;
        }
    }

    /// <summary>
    /// True only while the clip plays and is below 0.9 normalizedTime. Looping clips keep counting
    /// past 1, so they test as done after 90% of their first loop.
    /// </summary>
    bool AnimationStillPlaying(string animationName, GameObject obj)
    {
        return obj.GetComponent<Animation>().IsPlaying(animationName) &&
                        obj.GetComponent<Animation>()[animationName].normalizedTime < 0.9f;
    }
    /// <summary>
    /// Same tap test as the DAIJI branch, matched by name against obj, and it consumes the debounce
    /// even on a miss.
    /// </summary>
    bool isTouched(Transform obj)
    {
        if (Input.touchCount == 1)
        {
            Ray TouchPoint = Camera.main.ScreenPointToRay(Input.GetTouch(0).position);
            if (Input.GetTouch(0).phase == TouchPhase.Began && isClick)
            {
                isClick = false;
                StartCoroutine("TimeClickLimit");
                RaycastHit Click;
                if (Physics.Raycast(TouchPoint, out Click))
                {
                    Transform ClickTra = Click.transform;
                    if (ClickTra.name == obj.name)
                        return true;
                }
            }
        }
        return false;
    }

    /// <summary>
    /// Lerp covers a fraction of the remaining gap each call, giving an eased approach. At v = 2
    /// and 60 fps, that is about 3.3% per frame, and once v × deltaTime reaches 1 the object snaps
    /// to the target.
    /// </summary>
    void MoveTo(Transform obj, Vector3 target, float v)
    {
        obj.position = Vector3.Lerp(obj.position, target, v * Time.deltaTime);
    }
    bool AnimationStillPlaying(string animationName)
    {
        return GetComponent<Animation>().IsPlaying(animationName) &&
                        GetComponent<Animation>()[animationName].normalizedTime < 0.9f;
    }
    /// <summary>
    /// The blend fraction is read from the camera's current pose each frame and grows by deltaTime
    /// / 5. At 60 fps it reaches 1 after about 300 frames (5 s), when the camera lands exactly on
    /// the target. The loop ends on the next frame, once position and angles are within 0.1, or
    /// as soon as CameraTarget is another point.
    /// </summary>
    IEnumerator MoveTopos(Transform tra)
    {
        float i = 0;
        while (tra == CameraTarget)
        {
            Vector3 sourcePos = Camera.main.transform.position;
            Vector3 sourceRo = Camera.main.transform.eulerAngles;
            Vector3 destPos = tra.position;
            Vector3 destRo = tra.eulerAngles;
            Camera.main.transform.position = Vector3.Lerp(sourcePos, destPos, Mathf.SmoothStep(0.0F, 1.0F, i));
            // Euler angles are lerped per component, so a turn from 350 to 10 degrees sweeps
            // through 180 instead of crossing 0.
            Camera.main.transform.eulerAngles = Vector3.Lerp(sourceRo, destRo, Mathf.SmoothStep(0.0F, 1.0F, i));
            i += Time.deltaTime / 5;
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

    IEnumerator LoadBianShen(float sec)
    {
        yield return new WaitForSeconds(sec);
        BianShenFx.SetActive(true);
    }

    /// <summary>
    /// Every Body entry and Shadow must be assigned, or SetActive throws.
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
    /// Plays the clip through this object's own AudioSource. The sound is dropped, not retried, if
    /// that source is busy, no "DesSound" object exists, or its source is playing.
    /// </summary>
    IEnumerator LoadSounds(string name, float sec)
    {
        yield return new WaitForSeconds(sec);
        if (!this.GetComponent<AudioSource>().isPlaying)
        {
            GameObject BtnManager = GameObject.Find("DesSound");
            if (BtnManager != null && !BtnManager.GetComponent<AudioSource>().isPlaying)
            {
                this.GetComponent<AudioSource>().clip = sound.transform.FindChild(name).GetComponent<AudioSource>().clip;
                this.GetComponent<AudioSource>().Play();
            }
        }
    }

    /// <summary>
    /// If the named voice is already playing, it continues rather than restarting.
    /// </summary>
    public IEnumerator LoadVoice(string name,float sec)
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
    /// Restores the tap debounce 0.1 s after it was cleared.
    /// </summary>
    IEnumerator TimeClickLimit()
    {
        yield return new WaitForSeconds(0.1f);
        isClick = true;
    }

}

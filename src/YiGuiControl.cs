/*
 * Handles a wardrobe whose doors open and whose clothes can be dragged onto the character. While
 * BeginUpdate is true, Update reads one-finger touches: tapping a door toggles it, and it opens
 * only if HaiWangControl.instance.canmoveto03 is true. With the doors open, touching a cloth picks
 * it up, moving drags it, and releasing over the HaiWang object dresses that character. The script
 * shares state with HaiWangControl through its singleton and with each cloth's
 * HaiWangCloth.isReturn flag.
 */
using UnityEngine;

/// <summary>
/// 控制衣柜移动和开门动画
/// </summary>
public class YiGuiControl : MonoBehaviour
{
    /// <summary>
    /// 衣柜实例
    /// </summary>
    public static YiGuiControl instance;
    /// <summary>
    /// 衣柜左右门
    /// </summary>
    public GameObject LDoor;
    public GameObject RDoor;
    /// <summary>
    /// 衣柜上面挂的各种各样的衣服
    /// </summary>
    public GameObject[] Clothes;
    /// <summary>
    /// -1 means no cloth is worn. A drop sets it to the cloth's ClothID, and closing the doors
    /// resets it.
    /// </summary>
    public int currenclothID = -1;
    /// <summary>
    /// 移动后的摄像机位置
    /// </summary>
    public Transform PointOfCamera;
    /// <summary>
    /// Awake stores the camera's Transform reference, not a copy of its position, so it changes
    /// whenever the camera moves.
    /// </summary>
    public Transform OriginPointOfCamera;
    /// <summary>
    /// 衣柜门的开关
    /// </summary>
    public bool isOpen = false;
    /// <summary>
    /// 开始触摸衣柜交互
    /// </summary>
    public bool BeginUpdate = true;
    /// <summary>
    /// 是否移动摄像机
    /// </summary>
    public bool isMoveCamera;
    GameObject MoveObject;
    Vector3 LdoorRotAxiz;
    Vector3 RdoorRotAxiz;
    GameObject mCamera;

    void Awake()
    {
        instance = this;
        if (LDoor == null)
        {
            LDoor = transform.FindChild("Ldoor").gameObject;
        }
        // Each door's axis is taken once in Awake, so every later rotation uses the same axis.
        LdoorRotAxiz=LDoor.transform.up;

        if (RDoor == null)
        {
            RDoor = transform.FindChild("Rdoor").gameObject;
        }
        RdoorRotAxiz = RDoor.transform.up;
        isOpen = false;
        BeginUpdate = true;

        mCamera = GameObject.Find("Main Camera");
        OriginPointOfCamera = mCamera.transform;
    }
    public void Open(bool _b)
    {
        // The isOpen guard makes repeated Open(true) or Open(false) calls do nothing. Opening
        // turns the doors 150 degrees in opposite directions, and closing reverses that and plays
        // the "Close" voice.
        if (_b && !isOpen)
        {
            LDoor.transform.Rotate(LdoorRotAxiz, 150);
            RDoor.transform.Rotate(RdoorRotAxiz, -150);
            isOpen = true;        
        }
        if (!_b && isOpen)
        {
            LDoor.transform.Rotate(LdoorRotAxiz, -150);
            RDoor.transform.Rotate(RdoorRotAxiz, 150);
            isOpen = false;
            StartCoroutine(HaiWangControl.instance.LoadVoice("Close", 0f));
        }
    }
    void Update()
    {
        if (BeginUpdate == true)
        {
            if (Input.touchCount == 1)
            {
                //获取手指位置射线
                Touch touch = Input.GetTouch(0);
                TouchPhase tp = touch.phase;
                Ray ray = Camera.main.ScreenPointToRay(Input.GetTouch(0).position);
                switch (tp)
                {
                    //Began
                    case TouchPhase.Began:
                        RaycastHit MIt;
                        if (Physics.Raycast(ray, out MIt))
                        {
                            if (MIt.transform.name == LDoor.name || MIt.transform.name == RDoor.name)
                            {
                                if (isOpen == true)
                                {
                                    // Closing also returns the character to DAIJI, removes its
                                    // cloth and shows every wardrobe cloth again.
                                    Open(false);
                                    HaiWangControl.instance.SetState(HAIWANG_STATE.DAIJI);
                                    HaiWangControl.instance.ShowCloth(-1);
                                    ShowCloth();
                                    isMoveCamera = false;
                                    currenclothID = -1;
                                }
                                else
                                {
                                    if (HaiWangControl.instance.canmoveto03)
                                    {
                                        Open(true);
                                        HaiWangControl.instance.SetState(HAIWANG_STATE.YIGUI);
                                        isMoveCamera = true;
                                        // Requires a TipofScale on this object.
                                        transform.GetComponent<TipofScale>().end = true;
                                    }
                                }
                            }                            
                            else if (isOpen == true)
                            {
                                // Only clothes whose isReturn is false can be picked. The event
                                // name follows the hit name, with any name other than Cloth1 or
                                // Cloth2 logged as the third coat.
                                for (int i = 0; i < Clothes.Length; i++)
                                {
                                    //射线碰到衣服
                                    if (MIt.transform.name == Clothes[i].name && !Clothes[i].GetComponent<HaiWangCloth>().isReturn)
                                    {
                                        if (MIt.transform.name == "Cloth1") { BabySystem.EventCount("拟人海王星-棕外套"); }
                                        else
                                            if (MIt.transform.name == "Cloth2") { BabySystem.EventCount("拟人海王星-绿外套"); }
                                            else
                                            { BabySystem.EventCount("拟人海王星-红外套"); }
                                        MoveObject = Clothes[i];
                                        GetComponent<AudioSource>().Play();
                                    }
                                }
                            }
                        }
                        break;
                    //Moved
                    case TouchPhase.Moved:
                        if (MoveObject != null)
                        {
                            // The cloth follows the finger at a fixed distance of 4 units from the
                            // camera.
                            MoveObject.transform.position = Camera.main.ScreenToWorldPoint(new Vector3(Input.GetTouch(0).position.x, Input.GetTouch(0).position.y, 4f));
                        }
                        break;
                    //Ended
                    case TouchPhase.Ended:
                        // RaycastAll checks every hit along the ray, so a drop counts even if
                        // another object lies in front of the character.
                        RaycastHit[] hit = Physics.RaycastAll(ray);
                        if (MoveObject != null)
                        {
                            for (int i = 0; i < hit.Length; i++)
                            {
                                //放在海王星上面
                                if (hit[i].transform.name == HaiWangControl.instance.gameObject.name)
                                {
                                    HideCloth(MoveObject);
                                    HaiWangControl.instance.ShowCloth(MoveObject.GetComponent<HaiWangCloth>().ClothID);
                                    currenclothID = MoveObject.GetComponent<HaiWangCloth>().ClothID;
                                    HaiWangControl.instance.SetState(HAIWANG_STATE.CHUANYIFU);
                                }

                            }
                            MoveObject.GetComponent<HaiWangCloth>().isReturn = true;
                            MoveObject = null;
                        }
                        //判断is返回 吧状态都置成为true放回原来的位置
                        for (int i = 0; i < Clothes.Length; i++)
                        {
                            Clothes[i].GetComponent<HaiWangCloth>().isReturn = true;
                        }
                        break;
                    default:
                        break;
                }
            }
            else
            {
                // While not exactly one finger is down, every cloth is flagged to return each
                // frame.
                for (int i = 0; i < Clothes.Length; i++)
                {
                    Clothes[i].GetComponent<HaiWangCloth>().isReturn = true;
                }
            }
        }
    }
    void HideCloth(GameObject _cloth)
    {
        // Hides the dropped cloth in the wardrobe and shows the rest, so only one is missing at a
        // time.
        _cloth.GetComponent<HaiWangCloth>().SetActive(false);
        for (int i = 0; i < Clothes.Length; i++)
        {
            if (Clothes[i] != _cloth)
            {
                Clothes[i].GetComponent<HaiWangCloth>().SetActive(true);
            }
        }
    }
    void ShowCloth() 
    {
        for (int i = 0; i < Clothes.Length; i++)
        {
            Clothes[i].GetComponent<HaiWangCloth>().SetActive(true);
        }
    }
    void MoveTo(Transform obj, Vector3 target, float v)
    {
        obj.position = Vector3.Lerp(obj.position, target, v * Time.deltaTime);
    }

}

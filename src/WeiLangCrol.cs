/*
 * Reveals the weilang objects one per second once IsBegin is set, then every 2 seconds shows them
 * all but two adjacent random ones. The top staying in the trigger restarts that timer.
 */
using UnityEngine;

public class WeiLangCrol : MonoBehaviour {
    public GameObject[] weilang;

    bool isBegin;

    float time;

    bool show;
    float inittime;
    int showID;

    float distime = 1;
    bool shownext = true;

    void Start(){
        isBegin = false;
    }

    public bool IsBegin
    {
        get { return isBegin;}
        // Setting true starts the reveal at once, because shownext starts true; setting false
        // hides all objects and stops both phases.
        set {
            if(value){
                show = true;
                inittime = Time.time;
            }
            if(!value){
                for (int i = 0; i < weilang.Length; i++)
                {
                    weilang[i].SetActive(false);
                    isBegin = false;
                    show = false;
                }
            }
        }
    }

    void Update()
    {
        if (Time.time - inittime > distime && show)
        {
            shownext = true;
            inittime = Time.time;
        }
        if (shownext && show)
        {
            weilang[showID].SetActive(true);
            showID++;
            shownext = false;
            // After three reveals, the cycling phase starts and the getter first returns true.
            if (showID == 3)
            {
                show = false;
                isBegin = true;
                showID = 0;
            }
        }

        if (isBegin)
        {
            time += Time.deltaTime;
            if (time > 2)
            {
                for (int i = 0; i < weilang.Length; i++)
                {
                    weilang[i].SetActive(true);

                }
                // The int overload's max is exclusive, so ran + 1 stays in range. For example,
                // with 3 objects ran is 0 or 1.
                int ran = Random.Range(0, weilang.Length - 1);
                weilang[ran].SetActive(false);
                weilang[ran + 1].SetActive(false);
                time = 0;
            }
        }
    }

    /// <summary>
    /// While TopSelf stays in this trigger, the timer keeps resetting, so the pattern does not
    /// change.
    /// </summary>
    void OnTriggerStay(Collider other)
    {
        if (TuXingControl.instance != null)
        {
            if (TuXingControl.instance.TopSelf != null)
            {
                if (other.transform.name == TuXingControl.instance.TopSelf.name)
                {
                    time = 0;
                }
            }
        }
    }
}

/*
 * Holds state shared across scenes in one object that Awake publishes as the static instance and
 * keeps alive through scene loads: the scene the loading screen opens, a seven-entry reward list
 * from db.txt, and the language code. AddLoading spawns the loading prefab unless SMTransition
 * reports a load in progress.
 */
using UnityEngine;
using System.Collections;
using System;
using DG.Tweening;

public class GlobalData : MonoBehaviour {

    public static GlobalData instance;

    public string LoadingScene;
    public string LastScene;
    public int CurPlanetIndex;

    public GameObject loadingPrefab;
    public GameObject loadingObj;

    public ArrayList RewardGood;

    public int  JupiterStarCount=-1;
    public bool IsSpaceAnimation;

    public string cLanguage;

    // Use this for initialization
    void Awake()
    {
        instance = this;

        DontDestroyOnLoad(gameObject);

        LoadingScene = "SpaceScene";

        RewardGood = TXTManager.Instance.LoadFile(Application.persistentDataPath, "db.txt");

        // A null result, or a list whose count is not 7, leads to seven CreateFile calls with "0"
        // and then a reload; a wrong-length file is deleted first.
        if (RewardGood == null)
        {
            for (int i = 0; i < 7; i++) {
                TXTManager.Instance.CreateFile(Application.persistentDataPath, "db.txt", "0");
            }

            RewardGood = TXTManager.Instance.LoadFile(Application.persistentDataPath, "db.txt");
        }
        else if (RewardGood.Count != 7) {
            TXTManager.Instance.DeleteFile(Application.persistentDataPath, "db.txt");

            for (int i = 0; i < 7; i++)
            {
                TXTManager.Instance.CreateFile(Application.persistentDataPath, "db.txt", "0");
            }

            RewardGood = TXTManager.Instance.LoadFile(Application.persistentDataPath, "db.txt");
        }
        cLanguage=BabySystem.GetLanguage();
        cLanguage=cLanguage.ToUpper();
        // After upper-casing, ZHT is folded into ZH.
        if(cLanguage=="ZHT"){
        	cLanguage="ZH";
        }
    }

    void Start () {
        
    }

    public void AddLoading()
    {
        if (!SMTransition.IsLoading)
        {
            loadingObj = Instantiate(loadingPrefab);
        }
    }
}

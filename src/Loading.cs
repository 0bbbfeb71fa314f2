/*
 * Starts an async load of the scene named in GlobalData.instance.LoadingScene and copies its
 * progress to the slider every frame.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Loading : MonoBehaviour {

    public UISlider bar;

    private AsyncOperation async;
    private int progress = 0;

    // Use this for initialization
    void Start () {
        StartCoroutine(loadScene());
    }

    IEnumerator loadScene()
    {
        async = Application.LoadLevelAsync(GlobalData.instance.LoadingScene);

        // The coroutine resumes only when loading finishes.
        yield return async;
    }
	
	// Update is called once per frame
	void Update () {
        bar.value = async.progress;
    }
}

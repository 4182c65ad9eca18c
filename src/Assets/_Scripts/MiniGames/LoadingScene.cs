/*
 * Sets the screen to landscape-only auto-rotation. It then either calls the Android activity's
 * GoToMovie method or asynchronously loads the scene named by CommonData.curGameName.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class LoadingScene : MonoBehaviour
{
    private AsyncOperation async;
    // Use this for initialization
    void Start()
    {
        Screen.orientation = ScreenOrientation.AutoRotation;
        Screen.autorotateToLandscapeLeft = true;
        Screen.autorotateToLandscapeRight = true;
        Screen.autorotateToPortrait = false;
        Screen.autorotateToPortraitUpsideDown = false;

        if (CommonData.curGameName.Contains("GotoMovie"))
        {
            // The name is reset before the Android call, so a later returnMainCallBack loads
            // BookScene; that callback ignores its string argument.
            CommonData.curGameName = "BookScene";
            AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
            jo.Call("GoToMovie");
        }
        else
        {
            StartCoroutine(loadScene());
        }
    }

    IEnumerator loadScene()
    {
        async = Application.LoadLevelAsync(CommonData.curGameName);
        yield return async;
    }

    public void returnMainCallBack(string data)
    {
        StartCoroutine(loadScene());
    }

    // Update is called once per frame
    void Update()
    {

    }
}

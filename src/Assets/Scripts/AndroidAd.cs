/*
 * Shows ads through the current Android activity one second after this object starts, and hides
 * them when the object is destroyed. Both steps call a Java method on the activity through Unity's
 * AndroidJavaClass and AndroidJavaObject bridge.
 */
using UnityEngine;
using System.Collections;

public class AndroidAd : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {
        StartCoroutine(showBaiDuAd());
    }

    // Update is called once per frame
    void Update()
    {

    }

    IEnumerator showBaiDuAd()
    {

        // showAds runs one second after Start. hideAds in OnDestroy runs whether or not that delay
        // has passed.
        yield return new WaitForSeconds(1.0f);


        //调用安卓广告
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");

        jo.Call("showAds");

        yield return null;
    }

    void OnDestroy()
    {
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");

        AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");

        jo.Call("hideAds");
    }
}

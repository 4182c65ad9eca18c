/*
 * Holds the static flags and the next scene's name that scenes share.
 */
using UnityEngine;

public class CommonData{
    //当前要进入的场景，Loading场景按它加载
    public static string curGameName = "BookScene";

    //一次只钓一条鱼
    public static bool isFishingEnable = true;

    //一次只点一个气球
    public static bool isTouchEnable = true;
}

using UnityEngine;

// Loading: LoadingScene loads the scene that CommonData.curGameName names.
public static class LoadingBuilder
{
    public static void Build()
    {
        Make.Obj("Loading").AddComponent<LoadingScene>();
    }
}

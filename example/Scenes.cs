using UnityEngine;

// The scenes of this build, by name.
public static class Scenes
{
    public static void Register()
    {
        Engine.Scenes["BookScene"] = BookBuilder.Build;
        Engine.Scenes["Loading"] = LoadingBuilder.Build;
        Engine.Scenes["Fish_Scene"] = () => FishBuilder.Build(false);
        Engine.Scenes["LeLe_Nums_Game"] = () => FishBuilder.Build(true);
    }
}

using UnityEngine;

// The scenes of this build, by name.
public static class Scenes
{
    public static void Register()
    {
        Engine.Scenes["BookScene"] = BookBuilder.Build;
        Engine.Scenes["Loading"] = LoadingBuilder.Build;
        Engine.Scenes["Game_Cat_PieceCut"] = PiecesBuilder.Build;
    }
}

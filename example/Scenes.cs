/*
 * Maps each scene name to a builder in Engine.Scenes. Loading that name later runs the builder.
 * Most matching scenes share MatchingBuilder.Build, which takes a component type, a name, a flag
 * and three item names. Fish_Scene and LeLe_Nums_Game share FishBuilder, and its flag chooses the
 * numbers game.
 */
using UnityEngine;

// The scenes of this build, by name.
public static class Scenes
{
    public static void Register()
    {
        // Each Start calls Register again, which sets the same keys anew.
        Engine.Scenes["BookScene"] = BookBuilder.Build;
        Engine.Scenes["Loading"] = LoadingBuilder.Build;
        Engine.Scenes["FirstGrade"] = FirstGradeBuilder.Build;
        Engine.Scenes["Gift_Scene"] = GiftBuilder.Build;
        // A lambda holds fixed arguments until the scene is loaded, since the table holds builders
        // that take no arguments.
        Engine.Scenes["Farm_Scene"] = () => MatchingBuilder.Build<FarmBehaviour>("Farm_Scene", "farm", true, "cow", "pig", "sheep");
        Engine.Scenes["Garden_Scene"] = () => MatchingBuilder.Build<FarmBehaviour>("Garden_Scene", "garden", false, "carrot", "tomato", "corn");
        Engine.Scenes["Shelf_Scene"] = () => MatchingBuilder.Build<FarmBehaviour>("Shelf_Scene", "market", false, "apple", "bread", "milk");
        Engine.Scenes["Musical_Scene"] = () => MatchingBuilder.Build<FarmBehaviour>("Musical_Scene", "music", false, "drum", "piano", "guitar");
        Engine.Scenes["Pose_Scene"] = () => MatchingBuilder.Build<FarmBehaviour>("Pose_Scene", "pose", false, "stand", "sit", "jump");
        // These three pass Animal_1 ... Animal_3 as the name, so that name differs from their
        // scene keys.
        Engine.Scenes["Animal_Scene"] = () => MatchingBuilder.Build<AnimalBehaviour>("Animal_1", "animal", true, "cat", "dog", "rabbit");
        Engine.Scenes["Animal_Scene_1"] = () => MatchingBuilder.Build<AnimalBehaviour>("Animal_2", "animal", true, "lion", "tiger", "elephant");
        Engine.Scenes["Animal_Scene_2"] = () => MatchingBuilder.Build<AnimalBehaviour>("Animal_3", "animal", true, "monkey", "panda", "bear");
        Engine.Scenes["cloth"] = () => MatchingBuilder.Build<AnimalBehaviour>("cloth", "cloth", true, "hat", "shirt", "shoes");
        Engine.Scenes["Frog_Scene"] = FrogBuilder.Build;
        Engine.Scenes["Family_Animals"] = FamilyAnimalsBuilder.Build;
        Engine.Scenes["Fish_Scene"] = () => FishBuilder.Build(false);
        Engine.Scenes["LeLe_Nums_Game"] = () => FishBuilder.Build(true);
        Engine.Scenes["Fruit_Scene"] = FruitBuilder.Build;
        Engine.Scenes["Game_Cat_PieceCut"] = PiecesBuilder.Build;
    }
}

using UnityEngine;

// The scenes of this build, by name.
public static class Scenes
{
    public static void Register()
    {
        Engine.Scenes["BookScene"] = BookBuilder.Build;
        Engine.Scenes["Loading"] = LoadingBuilder.Build;
        Engine.Scenes["FirstGrade"] = FirstGradeBuilder.Build;
        Engine.Scenes["Gift_Scene"] = GiftBuilder.Build;
        Engine.Scenes["Farm_Scene"] = () => FarmBuilder.Build("Farm_Scene", "farm", "cow", "pig", "sheep");
        Engine.Scenes["Garden_Scene"] = () => FarmBuilder.Build("Garden_Scene", "garden", "carrot", "tomato", "corn");
        Engine.Scenes["Shelf_Scene"] = () => FarmBuilder.Build("Shelf_Scene", "market", "apple", "bread", "milk");
        Engine.Scenes["Musical_Scene"] = () => FarmBuilder.Build("Musical_Scene", "music", "drum", "piano", "guitar");
        Engine.Scenes["Pose_Scene"] = () => FarmBuilder.Build("Pose_Scene", "pose", "stand", "sit", "jump");
        Engine.Scenes["Animal_Scene"] = () => AnimalBuilder.Build("Animal_1", "animal", "cat", "dog", "rabbit");
        Engine.Scenes["Animal_Scene_1"] = () => AnimalBuilder.Build("Animal_2", "animal", "lion", "tiger", "elephant");
        Engine.Scenes["Animal_Scene_2"] = () => AnimalBuilder.Build("Animal_3", "animal", "monkey", "panda", "bear");
        Engine.Scenes["cloth"] = () => AnimalBuilder.Build("cloth", "cloth", "hat", "shirt", "shoes");
        Engine.Scenes["Frog_Scene"] = FrogBuilder.Build;
        Engine.Scenes["Family_Animals"] = FamilyAnimalsBuilder.Build;
    }
}

using System.Linq;
using UnityEngine;
using Xunit;

// The matching games: FarmBehaviour's scenes and AnimalBehaviour's (MatchingBuilder).
public class FarmTests : GameTest
{
    // Drags the shown item onto its place: the one active item still on a body (a matched one has lost it).
    static string DragShownItem()
    {
        // When several objects qualify, Engine.Objects order decides which one is dragged.
        GameObject item = Engine.Objects.First(o => o.activeInHierarchy && o.GetComponent<Rigidbody2D>() != null);
        Host.Drag(item.name, item.name + "_1");
        return item.name;
    }

    // Each round: the item comes with its sound, is dragged onto its place, and the card shows its picture
    // from GameDir with the Chinese and then the English audio.
    void PlayRounds(System.Func<bool> isMatched)
    {
        for (int i = 0; i < 3; i++)
        {
            // 4 seconds is enough for the next item to come in.
            Host.Wait(4);
            string item = DragShownItem();
            Assert.Contains("audio: " + item, Lines);
            Host.Wait(2.8f);
            Assert.True(isMatched());
            Assert.Equal("card_" + item, GameObject.Find("card").GetComponent<SpriteRenderer>().sprite.name);
            // The card's Chinese and then English names must be the last two lines.
            Assert.Equal(new[] { "audio: " + item + "_cn", "audio: " + item }, Lines.TakeLast(2));
        }
        Host.Wait(4);
    }

    [Fact]
    public void DraggingEachFarmItemOntoItsPlaceShowsItsCardThenTheGameOverPanel()
    {
        Host.Start("Garden_Scene");

        PlayRounds(() => FarmBehaviour.isMatched);

        Assert.Equal(3, Lines.Count(l => l == "farmItemMatch"));
        Assert.NotNull(GameObject.Find("GameOver(Clone)"));
    }

    [Fact]
    public void DraggingEachAnimalRoundItemOntoItsPlaceShowsItsCardThenUnlocksLearning()
    {
        Host.Start("cloth");
        // The lock is set after Start, because it is cleared only when the game ends.
        PlayerPrefs.SetInt("LearnLock", 1);

        PlayRounds(() => AnimalBehaviour.isMatched);

        Assert.Equal(3, Lines.Count(l => l == "farmItemMatch"));
        Assert.NotNull(GameObject.Find("GameOver(Clone)"));
        Assert.Equal(0, PlayerPrefs.GetInt("LearnLock"));
    }

    // After every item is matched: the button tapped on the game-over panel (none: the round goes on by itself).
    [Theory]
    [InlineData("Shelf_Scene", "game_next", "Loading", "Animal_Scene")]
    [InlineData("Garden_Scene", "game_next", "Loading", "Farm_Scene")]
    [InlineData("Musical_Scene", "game_next", "Loading", "Pose_Scene")]
    [InlineData("Farm_Scene", "game_next", "Loading", "Musical_Scene")]
    [InlineData("Pose_Scene", "game_next", "Loading", "Frog_Scene")]
    [InlineData("Shelf_Scene", "game_replay", "Shelf_Scene")]
    [InlineData("Garden_Scene", "game_replay", "Garden_Scene")]
    [InlineData("Musical_Scene", "game_replay", "Musical_Scene")]
    [InlineData("Farm_Scene", "game_replay", "Farm_Scene")]
    [InlineData("Pose_Scene", "game_replay", "Pose_Scene")]
    [InlineData("Animal_Scene", null, "Loading", "Animal_Scene_1")]
    [InlineData("Animal_Scene_1", null, "Loading", "Animal_Scene_2")]
    [InlineData("Animal_Scene_2", "game_next", "Loading", "story_main")]
    [InlineData("cloth", "game_next", "Loading", "Frog_Scene")]
    [InlineData("Animal_Scene_2", "game_replay", "Loading", "Animal_Scene")]
    [InlineData("cloth", "game_replay", "Loading", "cloth")]
    public void TheEndOfTheGameGoesToTheSceneOfItsTypeAndRound(string scene, string button, params string[] then)
    {
        Host.Start(scene);
        for (int i = 0; i < 3; i++)
        {
            Host.Wait(6);
            DragShownItem();
        }
        // 12 seconds covers the last card and the game-over panel showing up.
        Host.Wait(12);
        if (button != null)
        {
            Host.Tap(button);
        }
        Host.Wait(0.5f);

        // Skip(1) drops the starting scene. Farm replays load directly; the animal rounds and
        // cloth go through Loading, and replay from Animal_Scene_2 goes back to Animal_Scene.
        Assert.Equal(then.Select(s => "scene: " + s), Lines.Where(l => l.StartsWith("scene: ")).Skip(1));
    }
}

using System.Linq;
using UnityEngine;
using Xunit;

public class FruitTests : GameTest
{
    // With seed 10 the carambola comes first, then the apple, then the rest in the game's order.
    static readonly string[] order = { "carambola", "apple", "pear", "banana", "orange", "grape", "mango", "cherry",
        "peach", "watermelon", "strawberry", "pineapple" };

    static void StartSeeded()
    {
        UnityEngine.Random.InitState(10);
        Host.Start("Fruit_Scene");
        Host.Wait(1);
    }

    [Fact]
    public void DraggingTheShownFruitsOntoTheirPlacesShowsTheirCardsAndSaysTheirNames()
    {
        StartSeeded();
        foreach (string fruit in order.Take(2))
        {
            Assert.Equal("audio: chinese_" + fruit, Lines.Last());
            Vector3 place = GameObject.Find(fruit + "_1").transform.position;
            Clear();
            Host.Drag(fruit, fruit + "_1");
            Host.Wait(2);

            Assert.Equal(fruit + "_big_english", GameObject.Find("fruit_Card").GetComponent<SpriteRenderer>().sprite.name);
            Assert.Equal(new[] { "audio: chinese_" + fruit, "audio: english_" + fruit }, Lines.Where(l => l.StartsWith("audio:")).TakeLast(2));
            Host.Wait(5);
            Assert.Equal(Vector3.zero, GameObject.Find("fruit_Card").transform.localScale);
            Assert.Equal(place, GameObject.Find(fruit).transform.position);
        }
    }

    [Fact]
    public void AFruitDroppedAwayFromItsPlaceFallsAndCanBeDraggedAgain()
    {
        StartSeeded();
        Host.Drag("carambola", "fruit_Card");
        Host.Wait(2);

        Assert.Equal(1, GameObject.Find("carambola").GetComponent<Rigidbody2D>().gravityScale);
        Assert.DoesNotContain("audio: au_matched", Lines);
        Host.Drag("carambola", "carambola_1");
        Host.Wait(2);
        Assert.Contains("audio: english_carambola", Lines);
    }

    [Fact]
    public void DraggingIntoTheLeftEdgeStopsThatMovesSidewaysPart()
    {
        StartSeeded();
        Host.Drag("carambola", "BoundLeft");

        Vector3 fruit = GameObject.Find("carambola").transform.position;
        Assert.True(fruit.x > GameObject.Find("BoundLeft").transform.position.x + 0.5f, "x " + fruit.x);
        Assert.Equal(0, fruit.y, 3);
    }

    [Theory]
    [InlineData("game_next", "Family_Animals")]
    [InlineData("game_replay", "Fruit_Scene")]
    public void AfterAllTwelveTheGameOverPanelRoutesThroughLoading(string button, string scene)
    {
        StartSeeded();
        foreach (string fruit in order)
        {
            Host.Drag(fruit, fruit + "_1");
            Host.Wait(7);
        }
        Host.Wait(6);
        Clear();
        Host.Tap(button);

        Assert.Equal(new[] { "scene: Loading", "scene: " + scene }, Lines.Where(l => l.StartsWith("scene:")));
    }
}

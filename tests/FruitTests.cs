/*
 * Plays the fruit scene with UnityEngine.Random seeded before Start, so the scene's random choices
 * repeat from run to run; the order array is the sequence expected with seed 10. Fruits are
 * dragged onto their "_1" places or dropped elsewhere. The tests then check the card's sprite and
 * scale, the fruit's Rigidbody2D, and the captured audio and scene lines.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class FruitTests : GameTest
{
    // With seed 10 the apple, the game's first, comes first, then the rest in the game's order.
    static readonly string[] order = { "apple", "pear", "banana", "orange", "grape", "mango", "cherry",
        "peach", "watermelon", "strawberry", "pineapple", "carambola" };

    /// <summary>
    /// The seed has to be set before Host.Start for it to fix which fruit is drawn; every test
    /// except the left-edge one uses the default.
    /// </summary>
    static void StartSeeded(int seed = 10)
    {
        UnityEngine.Random.InitState(seed);
        Host.Start("Fruit_Scene");
        Host.Wait(1);
    }

    [Fact]
    public void DraggingTheShownFruitsOntoTheirPlacesShowsTheirCardsAndSaysTheirNames()
    {
        StartSeeded();
        foreach (string fruit in order.Take(2))
        {
            // The fruit's Chinese name being the latest line shows it is the one on show. Its
            // place is read before the drag because the fruit is expected to rest there
            // afterwards.
            Assert.Equal("audio: chinese_" + fruit, Lines.Last());
            Vector3 place = GameObject.Find(fruit + "_1").transform.position;
            // Clearing here keeps the two audio lines compared after the drag limited to this
            // fruit.
            Clear();
            Host.Drag(fruit, fruit + "_1");
            Host.Wait(2);

            Assert.Equal(fruit + "_big_english", GameObject.Find("fruit_Card").GetComponent<SpriteRenderer>().sprite.name);
            Assert.Equal(new[] { "audio: chinese_" + fruit, "audio: english_" + fruit }, Lines.Where(l => l.StartsWith("audio:")).TakeLast(2));
            Host.Wait(5);
            // After the longer wait, the card has shrunk to zero scale and the fruit is still on
            // its place.
            Assert.Equal(Vector3.zero, GameObject.Find("fruit_Card").transform.localScale);
            Assert.Equal(place, GameObject.Find(fruit).transform.position);
        }
    }

    [Fact]
    public void AFruitDroppedAwayFromItsPlaceFallsAndCanBeDraggedAgain()
    {
        StartSeeded();
        // fruit_Card serves only as a drop point away from apple_1. A gravityScale of 1 afterwards
        // shows the fruit was let fall, and the follow-up drag proves it can still be matched.
        Host.Drag("apple", "fruit_Card");
        Host.Wait(2);

        Assert.Equal(1, GameObject.Find("apple").GetComponent<Rigidbody2D>().gravityScale);
        Assert.DoesNotContain("audio: au_matched", Lines);
        Host.Drag("apple", "apple_1");
        Host.Wait(2);
        Assert.Contains("audio: english_apple", Lines);
    }

    [Fact]
    public void DraggingIntoTheLeftEdgeStopsThatMovesSidewaysPart()
    {
        StartSeeded(6); // the carambola comes first, from the far right
        Host.Drag("carambola", "BoundLeft");

        Vector3 fruit = GameObject.Find("carambola").transform.position;
        // The fruit must stop more than half a unit to the right of BoundLeft, with y still 0 to
        // three decimal places.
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
            Host.Wait(2);
            // Checked for all twelve fruits, so every card is still at full scale after the
            // shorter wait.
            Assert.Equal(Vector3.one, GameObject.Find("fruit_Card").transform.localScale); // each card stays up as long
            Host.Wait(5);
        }
        // The extra wait after the last fruit gives the game-over panel time to show its buttons.
        Host.Wait(6);
        Clear();
        Host.Tap(button);

        Assert.Equal(new[] { "scene: Loading", "scene: " + scene }, Lines.Where(l => l.StartsWith("scene:")));
        if (scene == "Fruit_Scene") // the new game alone hears the left edge, not the one it replaced
        {
            Host.Wait(1);
            Clear();
            // Single picks the one fruit from order that is still present; it throws if none or
            // several are found.
            Host.Drag(order.Single(fruit => GameObject.Find(fruit) != null), "BoundLeft");
            Assert.Single(Lines, "leftbound is ");
        }
    }
}

/*
 * Starts the gift scene, taps balloons and checks that each tapped balloon bursts, drops its gift
 * and shows its letter. It reads the DragonBones armature animations, the character sprites, the
 * transforms and the captured audio. Audio keeps only the lines that start with "audio: ", and
 * Burst builds the six lines one balloon is expected to add, so whole sequences can be compared in
 * order.
 */
using System.Linq;
using DragonBones;
using UnityEngine;
using Xunit;

public class GiftTests : GameTest
{
    // What a tapped balloon plays, from its burst to its letter spoken twice.
    static string[] Burst(string letter)
    {
        return new[] { "audio: balloon_break", "audio: gift_fly", "audio: appear", "audio: change_figure", "audio: " + letter, "audio: " + letter };
    }

    string[] Audio
    {
        get { return Lines.Where(line => line.StartsWith("audio: ")).ToArray(); }
    }

    [Fact]
    public void TappedBalloonsBurstDropTheirGiftsAndShowTheirLettersInTurn()
    {
        UnityEngine.Random.InitState(1); // the first balloon draws the left path, reversed
        Host.Start("Gift_Scene");
        Host.Wait(1);
        // Vectors are compared with == inside Assert.True because Unity's Vector3 == allows a tiny
        // tolerance, while Assert.Equal would use exact Equals.
        Assert.True(GameObject.Find("BalloonObject_1").transform.position == new Vector3(-5, 7, 0));
        Host.Wait(7);
        Host.Tap("Balloon_1");
        Host.Wait(7);

        GameObject first = GameObject.Find("BalloonObject_1");
        Assert.Equal("4", first.transform.Find("Balloon_1").GetComponent<UnityArmatureComponent>().animation.lastAnimationName);
        Assert.Equal("2", first.transform.Find("Gift").GetComponent<UnityArmatureComponent>().animation.lastAnimationName);
        Assert.Equal("A", first.transform.Find("Character").GetComponent<SpriteRenderer>().sprite.name);
        // After the burst, the balloon object is expected at (0, -10/3, 0) with zero x and y
        // scale.
        Assert.True(first.transform.position == new Vector3(0, -10f / 3, 0));
        Assert.True(first.transform.localScale == new Vector3(0, 0, 1));

        Host.Tap("Balloon_2");
        Host.Wait(7);

        Assert.Equal(Burst("A").Concat(Burst("B")), Audio);
        Assert.Equal("B", GameObject.Find("BalloonObject_2").transform.Find("Character").GetComponent<SpriteRenderer>().sprite.name);
    }

    [Fact]
    public void AnotherBalloonCannotBeTappedUntilTheFirstHasShownItsLetter()
    {
        Host.Start("Gift_Scene");
        Host.Wait(8);
        Host.Tap("Balloon_1");
        Host.Wait(1);
        // This tap comes only one wait after the first, so it adds no audio and leaves
        // BalloonObject_2 at full scale; the same tap made after the first letter has shown does
        // work.
        Host.Tap("Balloon_2");
        Host.Wait(7);

        Assert.Equal(Burst("A"), Audio);
        Assert.True(GameObject.Find("BalloonObject_2").transform.localScale == Vector3.one);

        Host.Tap("Balloon_2");
        Host.Wait(7);

        Assert.Equal(Burst("A").Concat(Burst("B")), Audio);
    }
}

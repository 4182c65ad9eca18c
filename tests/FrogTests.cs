/*
 * Drives the frog scene through Host the way a player would: lotuses are dragged onto their places
 * or dropped elsewhere, and each drag is followed by a wait before the next drag or assertion. The
 * tests then check where the objects are, the captured "audio:" and "scene:" lines, and the
 * LearnLock preference.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class FrogTests : GameTest
{
    /// <summary>
    /// Finds the object by name on every call, so it always reads the current position; if no
    /// active object has that name, it throws a NullReferenceException.
    /// </summary>
    static Vector3 At(string name)
    {
        return GameObject.Find(name).transform.position;
    }

    [Fact]
    public void TwoLotusesDraggedOntoTheirPlacesTakeTheFrogOntoTheSecond()
    {
        Host.Start("Frog_Scene");
        Host.Wait(2.5f);
        Host.Drag("lotus_1", "lotus_1_1");
        Host.Wait(8.5f);
        Host.Drag("lotus_2", "lotus_2_1");
        Host.Wait(3.5f);

        // The second lotus and the frog must both end exactly on lotus_2_1, which is the place the
        // lotus was dragged to.
        Assert.Equal(At("lotus_2_1"), At("lotus_2"));
        Assert.Equal(At("lotus_2_1"), At("frog_normal"));
        // qiqiu_2 is expected at the final point of the named iTween path.
        Assert.Equal(iTweenPath.GetPath("qiqiu_path_1").Last(), At("qiqiu_2"));
        // Only the first seven audio lines are compared in order; num_2 may come at any point, and
        // frog_skip must appear exactly twice, once for each lotus drag.
        Assert.Equal(new[] { "audio: game_begin", "audio: frog_bg", "audio: qiqiu_rise", "audio: lotus_matched",
            "audio: frog_skip", "audio: frog_voice", "audio: num_1" }, Lines.Where(l => l.StartsWith("audio:")).Take(7));
        Assert.Contains("audio: num_2", Lines);
        Assert.Equal(2, Lines.Count(l => l == "audio: frog_skip"));
    }

    [Fact]
    public void ALotusReleasedAwayFromItsPlaceFloatsBackAndTheFrogStays()
    {
        Host.Start("Frog_Scene");
        Host.Wait(2.5f);
        Vector3 shown = At("lotus_1");
        Vector3 frog = At("frog_normal");
        // Dropping the lotus on the frog instead of on lotus_1_1 is the miss; both positions saved
        // before the drag must come back exactly.
        Host.Drag("lotus_1", "frog_normal");
        Host.Wait(1.5f);

        Assert.Equal(shown, At("lotus_1"));
        Assert.Equal(frog, At("frog_normal"));
        Assert.DoesNotContain("audio: lotus_matched", Lines);
        Assert.DoesNotContain("audio: frog_skip", Lines);
    }

    [Theory]
    [InlineData("game_next", "Fish_Scene")]
    [InlineData("game_replay", "Frog_Scene")]
    public void AfterTheFifteenthLotusTheFrogLeavesTheGameIsOverAndItsButtonsRoute(string button, string scene)
    {
        Host.Start("Frog_Scene");
        // This is set only after the scene has started, so the later check for 0 passes only if
        // finishing the game clears it.
        PlayerPrefs.SetInt("LearnLock", 1);
        Host.Wait(2.5f);
        for (int i = 1; i <= 15; i++)
        {
            Host.Drag("lotus_" + i, "lotus_" + i + "_1");
            Host.Wait(8.5f);
        }
        // Right after the fifteenth lotus, game_next is not found yet; it can be tapped only after
        // the further wait.
        Assert.Null(GameObject.Find("game_next"));
        Host.Wait(9);

        Assert.Equal(iTweenPath.GetPath("frog_path_15").Last(), At("frog_skip"));
        Assert.Equal(0, PlayerPrefs.GetInt("LearnLock"));
        // Clearing before the tap makes the two scene lines the first ones captured, so Take(2)
        // sees Loading first and then the target scene.
        Clear();
        Host.Tap(button);
        Host.Wait(0.1f);
        Assert.Equal(new[] { "scene: Loading", "scene: " + scene }, Lines.Take(2));
    }
}

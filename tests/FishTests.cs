/*
 * Plays the fishing scenes with fixed random draws and follows a catch in timed snapshots: the
 * tapped fish, the lele_fishing and tong animations, the hook turning toward the fish, the line
 * drawn to it, the drop into the bucket, the card and the audio. Start seeds Random and waits ten
 * seconds so every fish is on its way before any tap. CommonData.isFishingEnable is off while a
 * catch runs and on again afterwards, which decides whether other taps are taken.
 */
using System.Linq;
using DragonBones;
using UnityEngine;
using Xunit;

public class FishTests : GameTest
{
    // The scene with the fish's draws fixed, once every fish has set off along its path.
    static void Start(string scene)
    {
        UnityEngine.Random.InitState(7);
        Host.Start(scene);
        Host.Wait(10);
    }

    static string Playing(string name)
    {
        // The name of the animation started most recently, e.g. "2" once fishing begins.
        return GameObject.Find(name).GetComponent<UnityArmatureComponent>().animation.lastAnimationName;
    }

    static Transform Find(string name)
    {
        return GameObject.Find(name).transform;
    }

    [Fact]
    public void ATappedFishIsHookedPulledUpDroppedInTheBucketAndShownOnItsCard()
    {
        Start("Fish_Scene");
        // Taken before the tap, since the hook moves during the catch; the aim below is measured
        // from here.
        Vector3 hookStart = Find("nums_fish_hook").position;
        Host.Tap("Crab");
        Assert.Equal("audio: fish_touched", Lines.Last());
        Assert.Equal("2", Playing("lele_fishing"));

        Host.Wait(1.4f);
        Assert.Equal("3", Playing("lele_fishing"));
        Assert.Equal(Vector3.one, Find("nums_fish_hook").localScale);
        Assert.NotEqual(0, Find("nums_fish_hook").eulerAngles.z);

        Host.Wait(1);
        Vector3 toFish = Find("Crab").Find("fish_point").position - hookStart;
        // The hook points down at 0 degrees and turns toward the fish: a fish one unit right and
        // one unit below gives Atan2(1, 1) = 45 degrees.
        Assert.Equal(Mathf.Atan2(toFish.x, -toFish.y) * Mathf.Rad2Deg, Find("nums_fish_hook").eulerAngles.z, 1); // turned all the way
        LineRenderer line = GameObject.Find("LineObject").GetComponent<LineRenderer>();
        Assert.Equal(Find("hook_point").position, line.positions[0]);
        // The line end follows the hook a frame late, hence a distance tolerance instead of
        // equality.
        Assert.True(Vector3.Distance(Find("nums_fish_hook").position, line.positions[1]) < 0.3f); // drawn a frame behind

        Host.Wait(2);
        Assert.True(Vector3.Distance(Find("Crab").position, line.positions[1]) < 0.3f);
        Assert.NotEqual(0, Find("Crab").eulerAngles.z);

        Host.Wait(2.5f);
        Assert.Equal("Crab_1", GameObject.Find("fish_card").GetComponent<SpriteRenderer>().sprite.name);
        Assert.True(Find("fish_card").localScale.x > 0.9f);
        Assert.True(Find("bt_Crab").localScale.x > 0);
        Assert.Equal(Find("tong").position, Find("Crab").position);
        Assert.False(CommonData.isFishingEnable);

        Host.Wait(2.5f);
        // The last three lines: the drop into the bucket, then the two name sounds.
        Assert.Equal(new[] { "audio: drop_tong", "audio: crab", "audio: crab_english" }, Lines.Skip(Lines.Length - 3));
        Assert.Equal(Vector3.zero, Find("fish_card").localScale);
        Assert.Equal(Vector3.zero, Find("Crab").localScale);
        Assert.True(CommonData.isFishingEnable);
        Assert.Equal(Quaternion.identity, Find("nums_fish_hook").rotation);
    }

    [Fact]
    public void InTheNumbersGameATappedFishIsCaughtUpToTheCard()
    {
        Start("LeLe_Nums_Game");
        Host.Tap("Crab");
        Assert.Equal("2", Playing("lele_fishing"));
        Assert.NotNull(GameObject.Find("fish_touch_effect"));

        Host.Wait(11);
        Assert.Equal(Find("tong").position, Find("Crab").position);
        Assert.Equal("2", Playing("tong"));
        Assert.Equal(Vector3.one, Find("fish_card").localScale);
        Assert.True(GameObject.Find("fish_card_effect").GetComponent<ParticleSystem>().isPlaying);
        Assert.Equal(Quaternion.identity, Find("nums_fish_hook").rotation);
    }

    // The catch leaves fishing off, so the fish ignores the tap; with fishing on, the game tells the fish to wait.
    [Theory]
    [InlineData(false)]
    [InlineData(true)]
    public void ATapOnAnotherFishDuringACatchCatchesItOnlyAfterwards(bool fishingOn)
    {
        Start("Fish_Scene");
        Host.Tap("Crab");
        Host.Wait(1);
        CommonData.isFishingEnable = fishingOn;
        Vector3 before = Find("Filefish").position;
        Host.Tap("Filefish");
        Host.Wait(0.5f);
        // Only the first tap's sound: the tap on Filefish started no catch, while that fish kept
        // swimming.
        Assert.Single(Lines, "audio: fish_touched");
        Assert.NotEqual(before, Find("Filefish").position);

        // Once the first catch is over, the same fish answers a tap.
        Host.Wait(8);
        Host.Tap("Filefish");
        Assert.Equal("audio: fish_touched", Lines.Last());
    }

    [Theory]
    [InlineData("game_next", "scene: Loading scene: FindAnswer")]
    [InlineData("game_replay", "scene: Fish_Scene")]
    public void AfterAllTenKindsTheGameOverPanelRoutes(string button, string scenes)
    {
        Start("Fish_Scene");
        for (int i = 0; i < 10; i++)
        {
            // Takes the first fish still at positive scale; a caught fish is scaled to zero, so
            // each round catches a new kind.
            Host.Tap(Engine.Objects.First(o => o.GetComponent<Fish_Controller>() != null && o.transform.localScale.x > 0).name);
            Host.Wait(9.5f);
        }
        Clear();
        Host.Tap(button);
        Host.Wait(5);
        // A tap soon after the last catch loads nothing within five seconds; only the second tap
        // routes.
        Assert.DoesNotContain(Lines, l => l.StartsWith("scene: "));

        Host.Tap(button);
        Host.Wait(0.5f);
        Assert.Equal(scenes, string.Join(" ", Lines.Where(l => l.StartsWith("scene: "))));
    }
}

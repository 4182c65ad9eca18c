/*
 * Walks the player along the first-grade level map by pressing and holding one half of the screen,
 * then checks its facing, position, camera, floors and doors. Hold presses, waits the given
 * simulated seconds and releases, so the seconds decide how far the player walks.
 */
using UnityEngine;
using Xunit;

public class FirstGradeTests : GameTest
{
    static Transform Player
    {
        get { return GameObject.Find("Player").transform; }
    }

    // Holds the left (x 100) or the right (x 1180) half of the screen, above the doors.
    static void Hold(float x, float seconds)
    {
        Host.Down(x, 700);
        Host.Wait(seconds);
        Host.Up();
    }

    /// <summary>
    /// Right for 2 seconds reaches Door2 and level 2; left for 13 seconds reaches Door0 and level
    /// 13, so the level follows the distance walked, not the floor name.
    /// </summary>
    [Theory]
    [InlineData(1180, 2, "2", 2)]
    [InlineData(100, 13, "0", 13)]
    public void TappingADoorOpensItAndEntersTheLevelThatItsXGives(float side, float seconds, string floor, int level)
    {
        Host.Start("FirstGrade");
        int entered = 0;
        // Records the level sent with Msg_EnterLevel, which must match the logged level.
        Messenger<int>.AddListener("Msg_EnterLevel", n => entered = n);
        Hold(side, seconds);
        Host.Tap("Door" + floor);
        Host.Wait(6);

        Assert.True(GameObject.Find("Floor" + floor).GetComponent<Animator>().GetBool("open"));
        Assert.Equal(GameObject.Find("Door" + floor).transform.position.x, Player.position.x, 2);
        Assert.True(Player.position.z >= 5);
        Assert.Equal(0, Player.eulerAngles.y, 2);
        Assert.Contains("进入关卡" + level, Lines);
        Assert.Equal(level, entered);
    }

    [Theory]
    [InlineData(100, 270, -1)]
    [InlineData(1180, 90, 1)]
    public void HoldingAHalfOfTheScreenTurnsThatWayAndWalksUntilLetGo(float side, float facing, float way)
    {
        Host.Start("FirstGrade");
        Hold(side, 1);
        float x = Player.position.x;
        Host.Wait(1);

        Assert.Contains("audio: map_bg", Lines);
        Assert.Equal(facing, Player.eulerAngles.y, 2);
        // With way -1 this needs x below 11.8, more than a unit left of 12.8; with way 1, x above
        // 13.8.
        Assert.True((x - 12.8f) * way > 1);
        Assert.Equal(x, Player.position.x, 3);
        Assert.False(Player.GetComponent<Animator>().GetBool("walk"));
        Assert.Equal(x, Camera.main.transform.position.x, 3);
        Assert.NotNull(GameObject.Find("SceneFadeInOut"));
    }

    [Fact]
    public void TurningBackRightFromLeftWalksRight()
    {
        Host.Start("FirstGrade");
        Hold(100, 1);
        float x = Player.position.x;
        Hold(1180, 1);

        Assert.Equal(90, Player.eulerAngles.y, 2);
        Assert.True(Player.position.x > x + 1);
    }

    /// <summary>
    /// After 2.5 seconds the floor the camera passed has moved to the far side, e.g. Floor0 to x
    /// 38.4 going right, and shows the level it now stands for.
    /// </summary>
    [Theory]
    [InlineData(1180, 2.5f, "0", 38.4f, "level3")]
    [InlineData(100, 2.5f, "2", -12.8f, "level15")]
    public void FloorsTheCameraPassesWrapRoundAndShowTheirLevel(float side, float seconds, string floor, float x, string thumb)
    {
        Host.Start("FirstGrade");
        Hold(side, seconds);

        Assert.Equal(x, GameObject.Find("Floor" + floor).transform.position.x, 3);
        Assert.Equal(thumb, GameObject.Find("Thumb" + floor).GetComponent<Renderer>().material.mainTexture.name);
        Assert.Equal(thumb, GameObject.Find("Num" + floor).GetComponent<Renderer>().material.mainTexture.name);
    }
}

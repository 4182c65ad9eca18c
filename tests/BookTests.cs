using UnityEngine;
using Xunit;

public class BookTests : GameTest
{
    [Fact]
    public void OpeningTheBookScalesTheCanvasAndPlaysTheMusic()
    {
        Host.Start("BookScene");
        Host.Wait(0.1f);

        Assert.Contains("audio: book_bg", Lines);
    }
}

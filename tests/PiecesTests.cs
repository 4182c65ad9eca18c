/*
 * Plays the picture puzzle scene, whose 4-piece and 9-piece levels show pieces named
 * PieceN_Choose_i over places named by picture index. Picture reads a piece's index from its
 * sprite name, and Place turns that index into the place name for the level. Solve drags every
 * piece onto its own place, so the tests do not depend on how the pieces are dealt out. The tests
 * then check positions, the match effect, the finished picture and word, the audio order, the
 * level that follows, and the route back through Loading.
 */
using System.Linq;
using DragonBones;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class PiecesTests : GameTest
{
    // The index of the picture a piece shows: the last digit of its sprite (cat4_2 goes on the place of index 2).
    static int Picture(string piece)
    {
        string sprite = GameObject.Find(piece).GetComponent<SpriteRenderer>().sprite.name;
        // Only the last character counts, so indices must be single digits: the character '2'
        // minus '0' gives 2.
        return sprite[sprite.Length - 1] - '0';
    }

    static string Place(int n, int index)
    {
        // Adds 1 to the index: index 2 gives Piece_3_bg when n is 4, and Piece9_3_bg for any other
        // n.
        return n == 4 ? "Piece_" + (index + 1) + "_bg" : "Piece9_" + (index + 1) + "_bg";
    }

    // Drags each piece of the n-piece puzzle on show onto the place of its picture.
    static void Solve(int n)
    {
        for (int i = 1; i <= n; i++)
        {
            // Each piece's picture is read just before its own drag.
            string piece = "Piece" + n + "_Choose_" + i;
            Host.Drag(piece, Place(n, Picture(piece)));
        }
    }

    [Fact]
    public void FinishingTheFourPiecesShowsThePictureAndSaysTheWord()
    {
        Host.Start("Game_Cat_PieceCut");
        Host.Wait(0.1f);
        Assert.StartsWith("cat4_", GameObject.Find("Piece4_Choose_1").GetComponent<SpriteRenderer>().sprite.name);
        Solve(4);
        Host.Wait(1);

        for (int i = 1; i <= 4; i++)
        {
            GameObject piece = GameObject.Find("Piece4_Choose_" + i);
            Assert.Equal(GameObject.Find(Place(4, Picture(piece.name))).transform.position, piece.transform.position);
        }
        // Expects one pintu_right line for each of the four placed pieces, and "1" as
        // MatchEffect's last animation.
        Assert.Equal(4, Lines.Count(l => l == "audio: pintu_right"));
        Assert.Equal("1", GameObject.Find("MatchEffect").GetComponent<UnityArmatureComponent>().animation.lastAnimationName);

        Host.Wait(6);
        Assert.Equal("cat", GameObject.Find("Piece_Finish").GetComponent<SpriteRenderer>().sprite.name);
        Assert.Equal("cat_word", GameObject.Find("englishPic").GetComponent<Image>().sprite.name);
        Assert.Equal("cat", GameObject.Find("englishText").GetComponent<Text>().text);

        Host.Wait(2.5f);
        // Keeps only the cat_cn and cat_en lines and strips the seven-character "audio: " prefix.
        // The Chinese word followed by the English word twice is expected two times over.
        Assert.Equal(new[] { "cat_cn", "cat_en", "cat_en", "cat_cn", "cat_en", "cat_en" },
            Lines.Where(l => l == "audio: cat_cn" || l == "audio: cat_en").Select(l => l.Substring(7)));
        // Once the word is done, the 4-piece pile is gone and the 9-piece level of the same
        // picture is on show.
        Assert.Null(GameObject.Find("Piece4Choose"));
        Assert.StartsWith("cat9_", GameObject.Find("Piece9_Choose_1").GetComponent<SpriteRenderer>().sprite.name);
    }

    [Fact]
    public void TheBackButtonGoesThroughLoadingToTheBook()
    {
        Host.Start("Game_Cat_PieceCut");
        Host.Wait(0.1f);
        // The back button is triggered through Host.Call by handler name with a null argument
        // rather than by a tap.
        Host.Call("Retrun_Main.Click", null);
        Host.Wait(0.2f);

        // Skip(1) drops the first scene line, because without a Clear Lines still holds everything
        // printed since Start.
        Assert.Equal(new[] { "scene: Loading", "scene: BookScene" }, Lines.Where(l => l.StartsWith("scene: ")).Skip(1));
    }

    [Fact]
    public void APieceOnAWrongPlaceDoesNotMatchAndGoesBackToThePile()
    {
        Host.Start("Game_Cat_PieceCut");
        Host.Wait(0.1f);
        // A wrong place of the column next to the pile: the way there and back to _orgPos passes no other place.
        string wrong = Picture("Piece4_Choose_1") == 1 ? "Piece_4_bg" : "Piece_2_bg";
        Host.Drag("Piece4_Choose_1", wrong);
        Host.Wait(1);

        GameObject piece = GameObject.Find("Piece4_Choose_1");
        Assert.False(piece.GetComponent<PieceMode>().isFinished);
        Assert.False(GameObject.Find(wrong).GetComponent<PieceCollision>().isMatched);
        // The piece must be back exactly at _orgPos, still unfinished, and the place must stay
        // unmatched.
        Assert.Equal(GameObject.Find("_orgPos").transform.position, piece.transform.position);
        Assert.DoesNotContain("audio: pintu_right", Lines);
    }

    [Fact]
    public void TheGamePlaysBothLevelsThenUnlocksTheBookAndGoesBack()
    {
        Host.Start("Game_Cat_PieceCut");
        Host.Wait(0.1f);
        Solve(4);
        Host.Wait(10);
        Solve(9);
        Host.Wait(10);
        Assert.StartsWith("fish4_", GameObject.Find("Piece4_Choose_1").GetComponent<SpriteRenderer>().sprite.name);
        Solve(4);
        Host.Wait(10);
        Assert.StartsWith("fish9_", GameObject.Find("Piece9_Choose_1").GetComponent<SpriteRenderer>().sprite.name);
        Solve(9);
        // Frames are stepped one at a time, at most 900, and stop as soon as the scene becomes
        // Loading, so LearnLock is read at that moment.
        for (int i = 0; i < 900 && Engine.SceneName != "Loading"; i++)
        {
            Engine.Frame();
        }

        // The default of 1 makes the check fail if the key is missing, so it passes only when the
        // game has stored 0.
        Assert.Equal(0, PlayerPrefs.GetInt("LearnLock", 1));
        Host.Wait(0.2f);
        Assert.Equal("BookScene", Engine.SceneName);
        Assert.Contains("audio: fish_en", Lines);
    }
}

/*
 * Plays the family-animals matching scene: an animal appears at change_figure, is dragged onto its
 * place named with "_1", its card pops up and shrinks away, and the next animal in the list
 * appears. Shown finds the waiting animal by position, and the tests check positions, the card's
 * scale and sprite, and the order of the logged audio.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class FamilyAnimalsTests : GameTest
{
    /// <summary>
    /// The order matters: after a match the next animal is the following entry, wrapping from horse
    /// back to dog.
    /// </summary>
    static readonly string[] animals = { "dog", "goose", "chicken", "cow", "sheep", "goat", "pig", "cat", "horse" };

    // The animal waiting at change_figure, where each one appears.
    static string Shown()
    {
        Vector3 start = GameObject.Find("change_figure").transform.position;
        // Single throws unless exactly one listed animal sits on change_figure's position.
        return animals.Single(a => GameObject.Find(a) != null && GameObject.Find(a).transform.position == start);
    }

    [Fact]
    public void DraggingTwoAnimalsHomeShowsTheirCardsAndBringsTheNext()
    {
        // Seed 8 makes horse, the last entry, come first.
        UnityEngine.Random.InitState(8);
        Host.Start("Family_Animals");
        Host.Wait(2);
        string first = Shown();
        Assert.Equal("horse", first); // the last animal can come first too
        Assert.Equal(new[] { "audio: game_begin", "audio: bg", "audio: effect", "audio: " + first }, Lines.Skip(1));

        Host.Drag(first, first + "_1");
        Host.Wait(2);
        GameObject card = GameObject.Find("animal_card");
        Assert.Equal(Vector3.one, card.transform.localScale);
        Assert.Equal(first + "_card", card.GetComponent<SpriteRenderer>().sprite.name);
        Host.Wait(4.5f);
        Assert.Equal(GameObject.Find(first + "_1").transform.position, GameObject.Find(first).transform.position);
        Assert.Equal(Vector3.zero, card.transform.localScale);
        string second = Shown();
        // With horse first: index 8, (8 + 1) % 9 = 0, so dog comes second.
        Assert.Equal(animals[(Array.IndexOf(animals, first) + 1) % 9], second);
        string[] heard = { "audio: matched", "audio: " + first + "_chinese", "audio: " + first, "audio: effect", "audio: " + second };
        Assert.Equal(heard, Lines.SkipWhile(l => l != "audio: matched").Where(l => l.StartsWith("audio:")));

        Host.Tap(first);
        ParticleSystem sing = GameObject.Find("animal_matched_sing_effect").GetComponent<ParticleSystem>();
        Assert.True(sing.isPlaying);
        Assert.Equal(GameObject.Find(first + "_1").transform.position, sing.transform.position);

        // Empties Lines so the second round's audio is checked on its own.
        Clear();
        Host.Drag(second, second + "_1");
        Host.Wait(6.5f);
        Assert.Contains("audio: " + second + "_chinese", Lines);
        Assert.Equal(GameObject.Find(second + "_1").transform.position, GameObject.Find(second).transform.position);
    }

    [Fact]
    public void AnAnimalReleasedAwayFromItsPlaceGoesBack()
    {
        Host.Start("Family_Animals");
        Host.Wait(2);
        string shown = Shown();
        Vector3 start = GameObject.Find(shown).transform.position;

        // Dropping on Main Camera releases the animal away from any place; by 1.1 seconds it is
        // back at its start, with a click sound but no match.
        Host.Drag(shown, "Main Camera");
        Assert.NotEqual(start, GameObject.Find(shown).transform.position);
        Host.Wait(1.1f);

        Assert.Equal(start, GameObject.Find(shown).transform.position);
        Assert.Contains("audio: common_click", Lines);
        Assert.DoesNotContain("audio: matched", Lines);
        Host.Drag(shown, shown + "_1");
        Assert.Contains("audio: matched", Lines);
    }

    [Theory]
    [InlineData("game_next", "scene: Loading", "scene: Garden_Scene")]
    [InlineData("game_replay", "scene: Family_Animals")]
    public void AfterAllNineTheGameOverPanelRoutes(string button, params string[] scenes)
    {
        Host.Start("Family_Animals");
        Host.Wait(2);
        for (int i = 0; i < 9; i++)
        {
            string shown = Shown();
            Host.Drag(shown, shown + "_1");
            Host.Wait(6.5f);
        }
        Assert.Null(GameObject.Find("animals_bg"));
        Assert.NotNull(GameObject.Find("GameOver(Clone)"));
        Host.Wait(6);

        Clear();
        Host.Tap(button);

        Assert.Equal(scenes, Lines.Where(l => l.StartsWith("scene: ")));
    }
}

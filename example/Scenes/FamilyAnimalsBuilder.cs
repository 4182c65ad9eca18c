using UnityEngine;

// Family_Animals: the nine animals come one at a time at change_figure; each is dragged onto its place.
public static class FamilyAnimalsBuilder
{
    // In the order of Family_Animals' constants DOG ... HORSE.
    static readonly string[] animals = { "dog", "goose", "chicken", "cow", "sheep", "goat", "pig", "cat", "horse" };

    public static void Build()
    {
        Make.Camera();
        Family_Animals game = Make.Obj("Family_Animals").AddComponent<Family_Animals>();
        game.audio_game_begin = Make.Clip("game_begin");
        game.audio_effect = Make.Clip("effect");
        game.au_bg = Make.Clip("bg", 30);
        game.au_common_click = Make.Clip("common_click");
        game._gameOver = Make.GameOver();

        // The animals appear at change_figure and go back there; their places lie in a grid above.
        Make.Particles("change_figure").transform.position = new Vector3(-6, -3, 0);
        for (int i = 0; i < animals.Length; i++)
        {
            string name = animals[i];
            typeof(Family_Animals).GetField("audio_" + name).SetValue(game, Make.Clip(name));
            typeof(Family_Animals).GetField("audio_" + name + "_chinese").SetValue(game, Make.Clip(name + "_chinese"));
            GameObject animal = Make.Body(name, -6, -3);
            Make.Particles("touch_effect", animal).transform.localPosition = Vector3.zero;
            Animal_Collision place = Make.Body(name + "_1", -2 + 4 * (i % 3), 4 - 1.5f * (i / 3)).AddComponent<Animal_Collision>();
            place._animalName = name;
            place._animalName_1 = name + "_1";
            place.animalType = i;
            place._matched = Make.Clip("matched");
        }

        Make.Particles("match_effect");
        Make.Particles("game_end_effect");
        Make.Particles("animal_matched_sing_effect");
        GameObject card = Make.Obj("animal_card", 6, -3);
        card.AddComponent<SpriteRenderer>();
        Make.Particles("card_effect", card);
        Make.Obj("animals_bg");
        Make.Audio("AudioPlayerBg");
    }
}

using UnityEngine;

// Fruit_Scene: the twelve fruits on a row at the top, their places on a row at the bottom, each in its own column;
// a left edge, the card, the effect and the game-over prefab.
public static class FruitBuilder
{
    static readonly string[] fruits = { "apple", "pear", "banana", "orange", "grape", "mango", "cherry", "peach",
        "watermelon", "strawberry", "pineapple", "carambola" };

    public static void Build()
    {
        Make.Camera();
        // Built first: a fruit held over the edge is the newer collider, and so the one a press finds.
        GameObject left = Make.Obj("BoundLeft", -8.4f, 0);
        Make.Box(left, 1.2f, 10);
        left.AddComponent<BoundLeft>();

        Fruit_Game game = Make.Obj("Fruit_Game").AddComponent<Fruit_Game>();
        foreach (string fruit in fruits)
        {
            typeof(Fruit_Game).GetField("english_" + fruit).SetValue(game, Make.Clip("english_" + fruit));
            typeof(Fruit_Game).GetField("chinese_" + fruit).SetValue(game, Make.Clip("chinese_" + fruit));
        }
        game.au_bg = Make.Clip("au_bg", 30);
        game.au_common_click = Make.Clip("au_common_click");
        game.au_game_begin = Make.Clip("au_game_begin");
        game._gameOver = Make.GameOver();
        Make.Audio("AudioPlayer");
        Make.Audio("AudioPlayerBg");
        Make.Obj("supereffect");
        Make.Obj("fruit_Card", 0, 0.5f).AddComponent<SpriteRenderer>();

        for (int i = 0; i < fruits.Length; i++)
        {
            float x = -6.6f + 1.2f * i;
            Make.Body(fruits[i], x, 3);
            GameObject place = Make.Body(fruits[i] + "_1", x, -4);
            if (i == Fruit_Game.APPLE)
            {
                place.AddComponent<Apple_Collision>()._fruitName = fruits[i];
                continue;
            }
            Fruit_Collision collision = place.AddComponent<Fruit_Collision>();
            collision._fruitName = fruits[i];
            collision._fruitName_1 = fruits[i] + "_1";
            collision.fruitType = i;
            collision.au_matched = Make.Clip("au_matched");
        }
    }
}

using UnityEngine;

// The matching games: FarmBehaviour's (Farm_Scene, Garden_Scene, Shelf_Scene, Musical_Scene, Pose_Scene) and
// AnimalBehaviour's (Animal_Scene, Animal_Scene_1, Animal_Scene_2, cloth), which have the same inspector fields.
// The items (top row) are dragged onto their places (bottom row, in the other order); trigger places take them with
// Animals_Collision (Farm_Scene and the AnimalBehaviour scenes), plain ones with Farm_Collision (the others).
public static class MatchingBuilder
{
    /// <summary>
    /// T is the game behaviour to add. triggers picks trigger colliders with Animals_Collision, or
    /// solid ones with Farm_Collision. names gives one item/place pair each, in index order.
    /// </summary>
    public static void Build<T>(string gameDir, string sceneType, bool triggers, params string[] names) where T : MonoBehaviour
    {
        Make.Camera();
        Make.Audio("AudioPlayerBg");
        // The fields are set through dynamic by name, so T must declare every one of them or a
        // RuntimeBinderException is thrown at run time.
        dynamic game = Make.Obj("Game").AddComponent<T>();
        game.GameDir = gameDir;
        game._sceneType = sceneType;
        game.my_ps = Make.Particles("my_ps");
        game.my_matched_ps = Make.Particles("my_matched_ps");
        game.my_sing_ps = Make.Particles("my_sing_ps");
        game.audio_game_begin = Make.Clip("game_begin");
        game.audio_effect = Make.Clip("effect");
        game.au_bg = Make.Clip(sceneType + "_bg", 30);
        game.au_common_click = Make.Clip("common_click");
        game._gameOver = Make.GameOver();

        // FarmBehaviour.Start finds this object by the name "card" and its child "card_effect", so
        // neither name can change.
        GameObject card = Make.Obj("card");
        // showCard cuts every loaded card picture with this sprite's textureRect, here (0, 0, 1,
        // 1).
        card.AddComponent<SpriteRenderer>().sprite = Sprite.Create(new Texture2D(1, 1) { name = "card" }, new Rect(0, 0, 1, 1), new Vector2(0.5f, 0.5f));
        Make.Particles("card_effect", card);

        AudioClip matched = Make.Clip("common_matched");
        game.arrItem = new GameObject[names.Length];
        game.arrItem_1 = new GameObject[names.Length];
        game.arrAudio = new AudioClip[names.Length];
        game.arrAudioChinese = new AudioClip[names.Length];
        for (int i = 0; i < names.Length; i++)
        {
            // Items go left to right from x -5 and places right to left from x 5. With three
            // names, item 0 is at -5 and its place is at 5.
            GameObject item = Make.Body(names[i], -5 + 5 * i, 2.5f);
            // FarmBehaviour finds this child by the name "touch_effect" and starts it stopped.
            Make.Particles("touch_effect", item).transform.localPosition = Vector3.zero;
            GameObject place = Make.Obj(names[i] + "_1", 5 - 5 * i, -2.5f);
            Make.Box(place).isTrigger = triggers;
            if (triggers)
            {
                Animals_Collision match = place.AddComponent<Animals_Collision>();
                match.gbItem = item;
                match.au_common_matched = matched;
            }
            else
            {
                Farm_Collision match = place.AddComponent<Farm_Collision>();
                match.gbItem = item;
                match.au_common_matched = matched;
            }
            game.arrItem[i] = item;
            game.arrItem_1[i] = place;
            // Index i links item, place and both clips, so one typeIndex selects all four. The
            // clips are names[i] and names[i] + "_cn".
            game.arrAudio[i] = Make.Clip(names[i]);
            game.arrAudioChinese[i] = Make.Clip(names[i] + "_cn");
        }
    }
}

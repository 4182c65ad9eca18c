/*
 * Puts either the numbers game or the fish game on its own object, then builds the shared scene.
 * That scene holds lele's armature and hook points, the bucket with its fish_to_tong path, the
 * line, the icon row, eight fish paths under FishPath and ten fish. Each fish has a box, an
 * armature child, a fish_point and a Fish_Controller. For the fish game, every public AudioClip
 * field is filled by reflection.
 */
using System.Reflection;
using DragonBones;
using UnityEngine;

// Fish_Scene (LeLe_Fish_Game) and LeLe_Nums_Game: ten fish swim along fish_path_1 ... fish_path_8, rows across the
// sea; lele fishes from the top left and drops the catch into the bucket (tong) at the top right.
public static class FishBuilder
{
    // By _fishType 1 ... 10, named as their card pictures.
    static readonly string[] fish = { "SpotFish", "Clownfish", "Crab", "Eel", "Hippocampus", "Starfish", "TropicalFish", "Jellyfish", "Filefish", "squid" };
    /// <summary>
    /// Ordered differently from fish: icon i is not the card of _fishType i + 1.
    /// </summary>
    static readonly string[] icons = { "bt_clownfish", "bt_Crab", "bt_eel", "bt_filefish", "bt_Hippocampus", "bt_Jellyfish", "bt_Starfish", "bt_tropicalFish", "bt_SpotFish", "bt_squid" };

    public static void Build(bool nums)
    {
        Make.Camera();
        if (nums)
        {
            Make.Obj("NumsGame").AddComponent<LeLe_Nums_Game>();
        }
        else
        {
            LeLe_Fish_Game game = Make.Obj("FishGame").AddComponent<LeLe_Fish_Game>();
            game.audioPlayer = Make.Audio("FishAudio");
            game._gameOver = Make.GameOver();
            foreach (FieldInfo field in typeof(LeLe_Fish_Game).GetFields())
            {
                if (field.FieldType == typeof(AudioClip))
                {
                    // The clip is named from the field's fourth character on, so au_bg gives bg.
                    // That clip lasts 60 seconds and every other lasts half a second.
                    field.SetValue(game, Make.Clip(field.Name.Substring(3), field.Name == "au_bg" ? 60 : 0.5f));
                }
            }
        }

        Make.Obj("lele_fishing", -2, 4).AddComponent<UnityArmatureComponent>();
        Make.Obj("hook_point", -1, 3.5f);
        Make.Obj("nums_fish_hook", -1, 3);
        Make.Obj("tong", 7, 3.5f).AddComponent<UnityArmatureComponent>();
        Make.Path("fish_to_tong", new Vector3(2, 4.5f, 0), new Vector3(5, 4.5f, 0), new Vector3(7, 3.5f, 0));
        Make.Obj("LineObject").AddComponent<LineRenderer>();
        Make.Particles("fish_touch_effect");
        GameObject card = Make.Obj("fish_card", 0, 0.5f);
        card.AddComponent<SpriteRenderer>();
        Make.Particles("fish_card_effect", card);

        for (int i = 0; i < icons.Length; i++)
        {
            // Icons sit 1.6 units apart from x -7.2, so the tenth lands at 7.2. Each also gets a
            // _1 twin at the origin.
            Make.Obj(icons[i], -7.2f + 1.6f * i, -4.4f);
            Make.Obj(icons[i] + "_1");
        }

        GameObject rows = Make.Obj("FishPath");
        for (int i = 1; i <= 8; i++)
        {
            // Path 1 lies at y 1.6 and path 8 at y -3.3, 0.7 apart, each running from x -7.5 to
            // 7.5.
            float y = 2.3f - 0.7f * i;
            Make.Path("fish_path_" + i, new Vector3(-7.5f, y, 0), new Vector3(7.5f, y, 0)).transform.parent = rows.transform;
        }

        for (int i = 0; i < fish.Length; i++)
        {
            GameObject one = Make.Obj(fish[i]);
            Make.Box(one, 1, 0.6f);
            Make.Obj("fish", 0, 0, one).AddComponent<UnityArmatureComponent>();
            Make.Obj("fish_point", 0.4f, 0, one);
            Fish_Controller controller = one.AddComponent<Fish_Controller>();
            controller._name = fish[i];
            // _fishType counts from 1, one more than the index into fish.
            controller._fishType = i + 1;
        }
    }
}

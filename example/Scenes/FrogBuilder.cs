using UnityEngine;

// Frog_Scene: fifteen lotuses to drag onto their places in the pond; on each match a number balloon rises
// and the frog hops along its path onto the new lotus, then leaves along frog_path_15.
public static class FrogBuilder
{
    public static void Build()
    {
        Make.Camera();

        // The frog's bank, the fifteen places in three rows (snaking so the frog hops to the next), and the exit.
        Vector3[] spots = new Vector3[17];
        spots[0] = new Vector3(-8, -3.5f, 0);
        for (int i = 1; i <= 15; i++)
        {
            int row = (i - 1) / 5;
            int col = row == 1 ? 4 - (i - 1) % 5 : (i - 1) % 5;
            spots[i] = new Vector3(-6 + 3 * col, 3.5f - 2 * row, 0);
        }
        spots[16] = new Vector3(10, 2, 0);
        for (int i = 0; i <= 15; i++)
        {
            Vector3 top = (spots[i] + spots[i + 1]) / 2 + new Vector3(0, 1.5f, 0);
            Make.Path("frog_path_" + i, spots[i], top, spots[i + 1]);
        }
        Make.Path("qiqiu_path_1", new Vector3(0, -6, 0), new Vector3(0, 0, 0));
        Make.Path("qiqiu_path_2", new Vector3(0, 0, 0), new Vector3(0, 7, 0));

        Make.Obj("frog_normal", spots[0].x, spots[0].y);
        Frog_Game game = Make.Obj("frog_skip", spots[0].x, spots[0].y).AddComponent<Frog_Game>();
        game.audioPlayer = game.gameObject.AddComponent<AudioSource>();
        game.au_bg = Make.Clip("frog_bg", 30);
        game.au_frog_skip = Make.Clip("frog_skip");
        game.au_frog_voice = Make.Clip("frog_voice");
        game.au_game_begin = Make.Clip("game_begin", 1);
        game._gameOver = Make.GameOver();

        AudioClip matched = Make.Clip("lotus_matched");
        AudioClip rise = Make.Clip("qiqiu_rise");
        for (int i = 1; i <= 15; i++)
        {
            GameObject lotus = Make.Body("lotus_" + i, spots[i].x, spots[i].y);
            Make.Particles("touch_effect", lotus).transform.localPosition = Vector3.zero;
            Lotus_Controller place = Make.Body("lotus_" + i + "_1", spots[i].x, spots[i].y).AddComponent<Lotus_Controller>();
            place._lotusName = "lotus_" + i;
            place._lotusName_1 = "lotus_" + i + "_1";
            place.lotusType = i - 1;
            place._qiqiuName = "qiqiu_" + i;
            place._pathName1 = "qiqiu_path_1";
            place._pathName2 = "qiqiu_path_2";
            place.au_matched = matched;
            place.au_num = Make.Clip("num_" + i);
            place.au_num_english = Make.Clip("num_" + i + "_english");
            place.au_qiqiu_rise = rise;
            Make.Obj("qiqiu_" + i);
        }
    }
}

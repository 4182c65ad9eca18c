/*
 * Builds two mirrored three-point balloon paths and three BalloonObject groups. Each group has a
 * gift and a balloon armature, a press effect, a character sprite scaled to zero and a character
 * effect. The four shared clips are made once for all groups, while each group gets its own 26
 * letter clips.
 */
using DragonBones;
using UnityEngine;

// Gift_Scene: balloons that set off in turn along two paths; a tapped one bursts, drops its gift and shows a letter card.
public static class GiftBuilder
{
    public static void Build()
    {
        Make.Camera();
        Make.Path("balloon_path1", new Vector3(-5, -7, 0), new Vector3(-3, 0, 0), new Vector3(-5, 7, 0));
        Make.Path("balloon_path2", new Vector3(4, -7, 0), new Vector3(6, 0, 0), new Vector3(4, 7, 0));
        AudioClip balloonBreak = Make.Clip("balloon_break");
        AudioClip giftFly = Make.Clip("gift_fly");
        AudioClip appear = Make.Clip("appear");
        AudioClip changeFigure = Make.Clip("change_figure");
        for (int n = 1; n <= 3; n++)
        {
            GameObject obj = Make.Obj("BalloonObject_" + n);
            Make.Obj("Gift", 0, -0.6f, obj).AddComponent<UnityArmatureComponent>().transform.localScale = new Vector3(0.5f, 0.5f, 1);
            GameObject balloon = Make.Obj("Balloon_" + n, 0, 0.6f, obj);
            balloon.AddComponent<UnityArmatureComponent>();
            Make.Box(balloon, 1.5f, 1.5f);
            Make.Particles("press_effect", obj);
            Make.Obj("Character", 0, -0.6f, obj).AddComponent<SpriteRenderer>().transform.localScale = Vector3.zero;

            BalloonObject script = obj.AddComponent<BalloonObject>();
            // _c_type runs 1 to 3, matching the number in the group's names.
            script._c_type = n;
            script.character_ps = Make.Particles("character_effect", obj);
            script.au_balloon_break = balloonBreak;
            script.au_gift_fly = giftFly;
            script.au_appear = appear;
            script._changeFigure = changeFigure;
            for (char letter = 'A'; letter <= 'Z'; letter++)
            {
                // BalloonObject needs a public field for every letter: otherwise GetField gives
                // null and SetValue throws.
                typeof(BalloonObject).GetField("au_" + letter).SetValue(script, Make.Clip(letter.ToString()));
            }
        }
    }
}

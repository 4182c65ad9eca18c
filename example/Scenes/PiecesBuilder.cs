/*
 * Builds PiecesMain with both jigsaw modes: four pieces with a 2 x 2 grid of places, and nine with
 * a 3 x 3 grid. Each mode sits under its own choose and background parent. Place gives every slot
 * its index, the shared match effect and a circle collider. The finish picture, the change
 * particle and the match effect start hidden.
 */
using DragonBones;
using UnityEngine;
using UnityEngine.UI;

// Game_Cat_PieceCut: the cat jigsaw. The pieces lie in the pile on the right, their places on the left; a piece
// dropped elsewhere goes back to _orgPos (top right).
public static class PiecesBuilder
{
    public static void Build()
    {
        Make.Camera();
        PiecesMain main = Make.Obj("PiecesMain").AddComponent<PiecesMain>();
        main.Piece4Choose = Make.Obj("Piece4Choose");
        main.Piece9Choose = Make.Obj("Piece9Choose");
        main.Piece4Bg = Make.Obj("Piece4Bg");
        main.Piece9Bg = Make.Obj("Piece9Bg");
        GameObject effect = Make.Obj("MatchEffect");
        effect.AddComponent<UnityArmatureComponent>();
        effect.SetActive(false);
        for (int i = 0; i < 4; i++)
        {
            // Pieces are 4-unit bodies spaced 1.6 apart from x 2, so neighbouring boxes overlap.
            Make.Body("Piece4_Choose_" + (i + 1), 2 + 1.6f * i, -3.5f, 4, main.Piece4Choose).AddComponent<PieceMode>();
            GameObject place = Make.Obj("Piece_" + (i + 1) + "_bg", -4 + 2 * (i % 2), 1 - 2 * (i / 2), main.Piece4Bg);
            Place(place, i, effect);
        }
        for (int i = 0; i < 9; i++)
        {
            // Rows of five: i % 5 gives the column and i / 5 the row, so i = 5 starts the second
            // row at (1.5, -4).
            Make.Body("Piece9_Choose_" + (i + 1), 1.5f + 1.4f * (i % 5), -2.5f - 1.5f * (i / 5), 4, main.Piece9Choose).AddComponent<PieceMode>();
            // A 3 x 3 grid two units apart; i = 4 gives (-3, 0), the centre.
            GameObject place = Make.Obj("Piece9_" + (i + 1) + "_bg", -5 + 2 * (i % 3), 2 - 2 * (i / 3), main.Piece9Bg);
            Place(place, i, effect);
        }

        Make.Obj("Star_finish", -3, 0).AddComponent<UnityArmatureComponent>();
        main.englishPic = Make.Obj("englishPic", 4, 1).AddComponent<Image>();
        main.englishText = Make.Obj("englishText", 4, -0.5f).AddComponent<Text>();
        main.Piece_Finish = Make.Obj("Piece_Finish", -3, 0);
        main.Piece_Finish.AddComponent<SpriteRenderer>();
        main.Piece_Finish.transform.localScale = Vector3.zero;
        main.Piece_Finish.SetActive(false);
        main.changeParticle = Make.Particles("changeParticle").gameObject;
        main.changeParticle.SetActive(false);
        main._orgPos = Make.Obj("_orgPos", 6, 3);
        Make.Audio("AudioPlayerBg");
        Make.Obj("Back", -8, 4.5f).AddComponent<Retrun_Main>();
    }

    static void Place(GameObject place, int index, GameObject effect)
    {
        PieceCollision collision = place.AddComponent<PieceCollision>();
        collision.PieceBgIndex = index;
        collision.matchEffectObject = effect;
        // PieceBgIndex starts at 0 in both modes. A radius of 1 is half the grid spacing, so
        // neighbouring slots just touch.
        place.AddComponent<CircleCollider2D>().radius = 1;
    }
}

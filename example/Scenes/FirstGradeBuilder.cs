using UnityEngine;

// FirstGrade: the walkable map. The player stands before level 1's door, facing right; three floors, each a room
// 12.8 wide with a door, a level thumbnail and number, wrap round as the camera follows the player.
public static class FirstGradeBuilder
{
    public static void Build()
    {
        // The camera starts at x 12.8, over Floor1, where the player stands.
        Make.Camera(12.8f, 0).gameObject.AddComponent<CameraControl>();
        Make.Audio("AudioPlayer");

        // Floor1 sits at x 12.8. FloorControl turns that into thumb index (12.8 + 6.4) / 12.8 =
        // 1.5, truncated to 1, and SetThumb(1) shows arrTexture[0], "level1".
        GameObject player = Make.Obj("Player", 12.8f, 0);
        player.tag = "Player";
        player.transform.eulerAngles = new Vector3(0, 90, 0);
        player.AddComponent<Animator>();
        player.AddComponent<PlayerControl>().au_bg = Make.Clip("map_bg", 30);

        // Sixteen textures named level1..level16. SetThumb shows arrTexture[index - 1], or the
        // last texture for index 0.
        Texture[] textures = new Texture[16];
        for (int i = 0; i < textures.Length; i++)
        {
            textures[i] = new Texture2D(1, 1) { name = "level" + (i + 1) };
        }
        // Three floors 12.8 apart (x 0, 12.8, 25.6) match FloorControl.MODEL_NUM and WIDTH, so
        // each floor wraps by 38.4. The names Floor0..Floor2 are what OpenDoor compares against.
        for (int i = 0; i < 3; i++)
        {
            GameObject floor = Make.Obj("Floor" + i, i * 12.8f, 0);
            floor.AddComponent<Animator>();
            FloorControl control = floor.AddComponent<FloorControl>();
            control.arrTexture = textures;
            control.levelThumb = Make.Obj("Thumb" + i, i * 12.8f, 3, floor);
            control.levelThumb.AddComponent<Renderer>();
            control.levelNum = Make.Obj("Num" + i, i * 12.8f, 4, floor);
            control.levelNum.AddComponent<Renderer>();
            GameObject door = Make.Obj("Door" + i, i * 12.8f, 0.5f, floor);
            door.transform.position = new Vector3(i * 12.8f, 0.5f, 1);
            door.AddComponent<BoxCollider>().size = new Vector3(2.4f, 3, 0.2f);
        }
    }
}

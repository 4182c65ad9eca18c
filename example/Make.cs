using UnityEngine;

// Plain helpers for the scene builders: they stand in for what Unity's scene and prefab files hold.
public static class Make
{
    public static GameObject Obj(string name, float x = 0, float y = 0, GameObject parent = null)
    {
        GameObject obj = new GameObject(name);
        if (parent != null)
        {
            obj.transform.parent = parent.transform;
        }
        obj.transform.position = new Vector3(x, y, 0);
        return obj;
    }

    public static T Add<T>(GameObject obj) where T : Component
    {
        return obj.AddComponent<T>();
    }

    // An orthographic camera tagged MainCamera at z -10: the screen is 17.8 x 10 units around its x and y.
    public static Camera Camera(float x = 0, float y = 0)
    {
        GameObject obj = Obj("Main Camera", x, y);
        obj.transform.position = new Vector3(x, y, -10);
        obj.tag = "MainCamera";
        return obj.AddComponent<Camera>();
    }

    public static AudioClip Clip(string name, float length = 0.5f)
    {
        return AudioClip.Create(name, (int)(length * 1000), 1, 1000, false);
    }

    public static AudioSource Audio(string name)
    {
        return Obj(name).AddComponent<AudioSource>();
    }

    public static ParticleSystem Particles(string name, GameObject parent = null)
    {
        return Obj(name, 0, 0, parent).AddComponent<ParticleSystem>();
    }

    public static BoxCollider2D Box(GameObject obj, float width = 1, float height = 1)
    {
        BoxCollider2D box = obj.AddComponent<BoxCollider2D>();
        box.size = new Vector2(width, height);
        return box;
    }

    // A sprite on a body with a box: what the child drags, or the place it is dragged to.
    public static GameObject Body(string name, float x, float y, float size = 1, GameObject parent = null)
    {
        GameObject obj = Obj(name, x, y, parent);
        obj.AddComponent<SpriteRenderer>();
        obj.AddComponent<Rigidbody2D>();
        Box(obj, size, size);
        return obj;
    }

    public static iTweenPath Path(string name, params Vector3[] nodes)
    {
        iTweenPath path = Obj(name).AddComponent<iTweenPath>();
        path.pathName = name;
        path.nodes.AddRange(nodes);
        return path;
    }

    // The game-over panel prefab, with game_next and game_replay to tap.
    public static GameObject GameOver()
    {
        GameObject panel = Obj("GameOver");
        Box(Obj("game_next", 2, -2, panel), 2, 2);
        Box(Obj("game_replay", -2, -2, panel), 2, 2);
        Engine.MakePrefab(panel);
        return panel;
    }
}

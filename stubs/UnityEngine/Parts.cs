// Stand-in for the Unity engine (UnityEngine): the camera, audio (printed, not heard) and the rendering
// parts, which only keep their state.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    // Orthographic, looking along +z.
    public class Camera : Component
    {
        public float orthographicSize = 5;
        public float farClipPlane = 1000;

        // The active camera tagged MainCamera.
        public static Camera main
        {
            get
            {
                GameObject obj = GameObject.FindGameObjectWithTag("MainCamera");
                return obj == null ? null : obj.GetComponent<Camera>();
            }
        }

        float unitsPerPixel
        {
            get { return 2 * orthographicSize / Screen.height; }
        }

        // The screen z is the distance in front of the camera.
        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            // Only the position and orthographicSize count here, and the camera's rotation is
            // ignored; Unity's conversion uses the full camera transform and also handles
            // perspective cameras.
            Vector3 cam = transform.position;
            return new Vector3(cam.x + (position.x - Screen.width / 2f) * unitsPerPixel, cam.y + (position.y - Screen.height / 2f) * unitsPerPixel, cam.z + position.z);
        }

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 cam = transform.position;
            return new Vector3((position.x - cam.x) / unitsPerPixel + Screen.width / 2f, (position.y - cam.y) / unitsPerPixel + Screen.height / 2f, position.z - cam.z);
        }

        public Ray ScreenPointToRay(Vector3 position)
        {
            // The ray starts at the camera's own z and always points along +z, whatever the
            // camera's rotation; Unity's ray starts on the near clip plane and follows the
            // camera's orientation.
            return new Ray(ScreenToWorldPoint(new Vector3(position.x, position.y, 0)), Vector3.forward);
        }
    }

    public class AudioClip : Object
    {
        public float length { get; internal set; }

        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
        {
            return new AudioClip { name = name, length = lengthSamples / (float)frequency };
        }
    }

    public class AudioSource : Component
    {
        public AudioClip clip;
        public bool loop;
        public float volume = 1;

        public void Play()
        {
            // This prints the clip's name and plays nothing, and loop and volume are ignored. A
            // null clip throws here, where Unity plays nothing.
            Console.WriteLine("audio: " + clip.name);
        }

        public static void PlayClipAtPoint(AudioClip clip, Vector3 position)
        {
            PlayClipAtPoint(clip, position, 1);
        }

        public static void PlayClipAtPoint(AudioClip clip, Vector3 position, float volume)
        {
            Console.WriteLine("audio: " + clip.name);
        }
    }

    public class Texture : Object
    {
        public int width { get; protected set; }
        public int height { get; protected set; }
    }

    public class Texture2D : Texture
    {
        public Texture2D(int width, int height)
        {
            this.width = width;
            this.height = height;
        }
    }

    public class Sprite : Object
    {
        public Texture2D texture { get; private set; }
        public Rect textureRect { get; private set; }

        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
        {
            return new Sprite { name = texture.name, texture = texture, textureRect = rect };
        }
    }

    public class Material
    {
        public Texture mainTexture;
    }

    public class Renderer : Component
    {
        Material shared;
        public int sortingOrder;

        public Material material
        {
            get { return shared ?? (shared = new Material()); }
            set { shared = value; }
        }
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
    }

    public class LineRenderer : Renderer
    {
        public readonly List<Vector3> positions = new List<Vector3>();

        public void SetVertexCount(int count)
        {
            while (positions.Count > count)
            {
                positions.RemoveAt(positions.Count - 1);
            }
            while (positions.Count < count)
            {
                positions.Add(Vector3.zero);
            }
        }

        public void SetPosition(int index, Vector3 position)
        {
            positions[index] = position;
        }
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }

        public void Play()
        {
            isPlaying = true;
        }

        public void Stop()
        {
            isPlaying = false;
        }

        public void Clear()
        {
        }
    }

    public class Animator : Component
    {
        readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();

        public void SetBool(string name, bool value)
        {
            bools[name] = value;
        }

        public bool GetBool(string name)
        {
            bool value;
            return bools.TryGetValue(name, out value) && value;
        }
    }

    public class Canvas : Component
    {
        public float scaleFactor = 1;
    }

    public enum TextAnchor
    {
        UpperLeft,
        UpperCenter,
        UpperRight,
        MiddleLeft,
        MiddleCenter,
        MiddleRight,
        LowerLeft,
        LowerCenter,
        LowerRight
    }
}

namespace UnityEngine.UI
{
    public class Image : MonoBehaviour
    {
        public Sprite sprite;
    }

    public class Text : MonoBehaviour
    {
        public string text;
        public TextAnchor alignment;
    }
}

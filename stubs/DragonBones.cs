// Stand-in for the DragonBones skeletal animation runtime (namespace DragonBones): a plain stand-in that draws
// nothing. A play with playTimes 0 loops; any other plays once (-1) or that many times, each lasting the
// armature's length, then sends COMPLETE to the listeners.
using System.Collections.Generic;
using UnityEngine;

namespace DragonBones
{
    public delegate void ListenerDelegate<T>(string type, T eventObject);

    public class AnimationState
    {
        public string name;
    }

    public class EventObject
    {
        public const string COMPLETE = "complete";

        public AnimationState animationState;
    }

    public class Animation
    {
        internal float elapsed;
        internal float duration;
        internal bool playing;

        public string lastAnimationName { get; private set; }

        public AnimationState Play(string animationName = null, int playTimes = -1)
        {
            lastAnimationName = animationName;
            elapsed = 0;
            playing = playTimes != 0;
            // This stub counts a playTimes of -1 as one play of animationLength seconds;
            // DragonBones instead takes the count from the animation data. With 0, playing is
            // false, so nothing advances and COMPLETE is never sent.
            duration = playTimes < 0 ? 1 : playTimes;
            return new AnimationState { name = animationName };
        }
    }

    public class UnityArmatureComponent : MonoBehaviour
    {
        readonly Dictionary<string, List<ListenerDelegate<EventObject>>> listeners = new Dictionary<string, List<ListenerDelegate<EventObject>>>();
        Animation playing;

        // Seconds that one play of an animation lasts.
        public float animationLength = 1;
        public int sortingOrder;

        public Animation animation
        {
            get { return playing ?? (playing = new Animation()); }
        }

        public void AddEventListener(string type, ListenerDelegate<EventObject> listener)
        {
            if (!listeners.ContainsKey(type))
            {
                listeners[type] = new List<ListenerDelegate<EventObject>>();
            }
            listeners[type].Add(listener);
        }

        void Update()
        {
            Animation a = animation;
            if (!a.playing)
            {
                return;
            }
            a.elapsed += Time.deltaTime;
            if (a.elapsed + 1e-4f < a.duration * animationLength)
            {
                return;
            }
            a.playing = false;
            List<ListenerDelegate<EventObject>> complete;
            if (listeners.TryGetValue(EventObject.COMPLETE, out complete))
            {
                EventObject e = new EventObject { animationState = new AnimationState { name = a.lastAnimationName } };
                foreach (ListenerDelegate<EventObject> listener in complete.ToArray())
                {
                    listener(EventObject.COMPLETE, e);
                }
            }
        }
    }
}

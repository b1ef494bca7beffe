// Stand-in for Unity's engine (UnityEngine): AudioSource, AudioClip, Animation and AnimationState. Plays nothing. Not Unity's code; written from the game's callers.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class AudioClip : Object
    {
        public float length;
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float time, volume = 1, pitch = 1, minDistance = 1, maxDistance = 500;

        public bool isPlaying { get; private set; }

        /// <summary>
        /// isPlaying stays true once Play is called, unlike Unity, where it turns false when the
        /// clip ends; no sound is made.
        /// </summary>
        public void Play() { isPlaying = true; time = 0; }
    }

    public class AnimationClip : Object { }

    public class AnimationState
    {
        public string name;
        public float speed = 1;
    }

    // Enumerating an Animation gives its states.
    public class Animation : Behaviour, IEnumerable
    {
        List<AnimationState> states = new List<AnimationState>();

        public bool isPlaying { get; private set; }

        public bool Play() { isPlaying = true; return true; }
        public void AddClip(AnimationClip clip, string newName) { states.Add(new AnimationState { name = newName }); }
        public IEnumerator GetEnumerator() { return states.ToArray().GetEnumerator(); }

        internal override void Cloned()
        {
            var copies = new List<AnimationState>();
            foreach (var s in states) copies.Add(new AnimationState { name = s.name, speed = s.speed });
            states = copies;
        }
    }
}

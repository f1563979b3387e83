// Stand-in for Unity's engine (UnityEngine): legacy Animation clips timed by the frames that
// Engine runs. No pose is moved; a clip is its name, its length and its time.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class AnimationClip
    {
        public float length;
    }

    public class AnimationState
    {
        public string name;
        internal float length;
        internal float time;
        internal bool playing;

        public float normalizedTime => time / length;
    }

    public class Animation : Behaviour, IEnumerable
    {
        private readonly List<AnimationState> states = new List<AnimationState>();

        public AnimationState this[string name] => states.Find(s => s.name == name);

        public void AddClip(AnimationClip clip, string newName)
        {
            states.Add(new AnimationState { name = newName, length = clip.length });
        }

        public int GetClipCount()
        {
            return states.Count;
        }

        /// <summary>
        /// Stops and rewinds every other clip and plays this one from its start; false for an
        /// unknown clip.
        /// </summary>
        public bool Play(string animation)
        {
            AnimationState state = this[animation];
            if (state == null)
            {
                return false;
            }
            Stop();
            state.playing = true;
            return true;
        }

        public void Stop()
        {
            foreach (AnimationState state in states)
            {
                state.playing = false;
                state.time = 0;
            }
        }

        public bool IsPlaying(string name)
        {
            AnimationState state = this[name];
            return state != null && state.playing;
        }

        public IEnumerator GetEnumerator()
        {
            return states.GetEnumerator();
        }

        /// <summary>
        /// A clip that reaches its length stops and keeps normalizedTime 1 until played or stopped.
        /// </summary>
        internal void Advance(float deltaTime)
        {
            foreach (AnimationState state in states)
            {
                if (state.playing)
                {
                    state.time = Math.Min(state.time + deltaTime, state.length);
                    state.playing = state.time < state.length;
                }
            }
        }
    }
}

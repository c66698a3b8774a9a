// Stand-in for the Unity engine: audio, animation and particles kept as plain state, timed by Time.time.
using System;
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
        AudioClip playing;
        float startTime;

        public bool isPlaying => playing != null && Time.time < startTime + playing.length;

        public void Play() { playing = clip; startTime = Time.time; }
    }

    public class AudioListener : Behaviour { }

    // A looping system plays until stopped; a one-shot plays for its duration and its particles' lifetime.
    public class ParticleSystem : Component
    {
        public bool loop = true;
        public float duration = 5f;
        public float startLifetime = 5f;
        public int maxParticles = 1000;
        bool playing;
        float startTime;

        public bool isPlaying => playing && (loop || Time.time < startTime + duration + startLifetime);
        public bool isStopped => !isPlaying;

        // Like Unity, the systems below this one play and stop with it.
        public void Play()
        {
            foreach (ParticleSystem ps in GetComponentsInChildren<ParticleSystem>())
            {
                ps.playing = true;
                ps.startTime = Time.time;
            }
        }

        public void Stop()
        {
            foreach (ParticleSystem ps in GetComponentsInChildren<ParticleSystem>()) ps.playing = false;
        }
    }

    public struct AnimatorStateInfo
    {
        readonly string stateName;

        public AnimatorStateInfo(string stateName, float normalizedTime, float length)
        {
            this.stateName = stateName;
            this.normalizedTime = normalizedTime;
            this.length = length;
        }

        public float normalizedTime { get; }
        public float length { get; }
        public bool IsName(string name) => stateName == name;
    }

    // An animator without a controller graph: the state is what Play last named; parameters are kept.
    public class Animator : Behaviour
    {
        public float speed = 1f;
        public string stateName = "";
        public float stateLength = 1f;
        float stateTime;
        Dictionary<string, bool> bools;
        HashSet<string> triggers;

        public void Play(string stateName, int layer = -1, float normalizedTime = 0f)
        {
            this.stateName = stateName;
            stateTime = Time.time - normalizedTime * stateLength;
        }

        // Written as new collections, never changed in place, so a copy made by Instantiate keeps its own values.
        public void SetBool(string name, bool value) { bools = new Dictionary<string, bool>(bools ?? new Dictionary<string, bool>()) { [name] = value }; }
        public bool GetBool(string name) { bool b; return bools != null && bools.TryGetValue(name, out b) && b; }
        public void SetTrigger(string name) { triggers = new HashSet<string>(triggers ?? new HashSet<string>()) { name }; }

        // Playback is the editor's recorder mode; normal play goes on.
        public void StopPlayback() { }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
        {
            return new AnimatorStateInfo(stateName, (Time.time - stateTime) * speed / stateLength, stateLength);
        }
    }

    // Legacy animation: a played clip runs for its length; playAutomatically plays it when the object comes alive.
    public class Animation : Behaviour
    {
        public bool playAutomatically = true;
        public float length = 1f;
        public string clipName = "";
        string playing;
        float startTime;

        public bool isPlaying => playing != null && Time.time < startTime + length;

        void OnEnable() { if (playAutomatically) Play(); }

        public bool Play() => Play(clipName);

        public bool Play(string animation)
        {
            playing = animation;
            startTime = Time.time;
            return true;
        }

    }
}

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
        public float volume = 1f;
        public float pitch = 1f;
        public bool mute;
        public bool loop;
        bool playing;
        float startTime;

        public bool isPlaying => playing && (loop || (clip != null && Time.time < startTime + clip.length / Math.Abs(pitch)));

        public void Play() { playing = true; startTime = Time.time; }
        public void Stop() { playing = false; }
        public void PlayOneShot(AudioClip oneShot, float volumeScale = 1f) { }
    }

    public class AudioListener : Behaviour { }

    public class ParticleSystem : Component
    {
        public bool loop = true;
        public float duration = 5f;
        public float startLifetime = 5f;
        public int maxParticles = 1000;
        bool playing, paused;
        float startTime;

        public bool isPlaying => playing && !paused && (loop || Time.time < startTime + duration + startLifetime);
        public bool isPaused => playing && paused;
        public bool isStopped => !isPlaying && !isPaused;

        public void Play() { if (!paused || !playing) startTime = Time.time; playing = true; paused = false; }
        public void Pause() { if (isPlaying) paused = true; }
        public void Stop() { playing = false; paused = false; }
        public void Clear() { }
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

        public void SetBool(string name, bool value) { (bools ?? (bools = new Dictionary<string, bool>()))[name] = value; }
        public bool GetBool(string name) { bool b; return bools != null && bools.TryGetValue(name, out b) && b; }
        public void SetTrigger(string name) { (triggers ?? (triggers = new HashSet<string>())).Add(name); }
        public void ResetTrigger(string name) { triggers?.Remove(name); }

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

        public bool IsPlaying(string name) => isPlaying && playing == name;
        public void Stop() { playing = null; }
    }
}

// Stand-in for the Unity engine's audio, particle, physics and animation components: nothing is
// played, emitted or simulated; each holds what is set on it.
using System;

namespace UnityEngine
{
    public class AudioClip : Object
    {
        public float length { get; set; }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip { get; set; }
        public float volume { get; set; } = 1f;
        public float pitch { get; set; } = 1f;
        public bool loop { get; set; }
        public bool mute { get; set; }
        public bool isPlaying { get; private set; }
        public void Play() { isPlaying = clip != null; }
        public void Stop() { isPlaying = false; }
        public void Pause() { isPlaying = false; }
        public void PlayOneShot(AudioClip clip) { }
    }

    public class AudioLowPassFilter : Behaviour
    {
        public float cutoffFrequency { get; set; } = 5000f;
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }
        public bool isStopped { get { return !isPlaying; } }
        public bool loop { get; set; }
        public void Play() { isPlaying = true; }
        public void Play(bool withChildren) { isPlaying = true; }
        public void Stop() { isPlaying = false; }
        public void Stop(bool withChildren) { isPlaying = false; }
        public void Clear() { }
        public void Emit(int count) { }
    }

    /// <summary>The legacy particle emitter.</summary>
    public class ParticleEmitter : Component
    {
        public bool emit { get; set; }
    }

    public class Collider : Component
    {
        public bool enabled { get; set; } = true;
        public bool isTrigger { get; set; }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center { get; set; }
        public Vector3 size { get; set; } = Vector3.one;
    }

    public class RuntimeAnimatorController : Object { }

    public class WWWForm
    {
        private readonly System.Collections.Generic.Dictionary<string, object> m_fields = new System.Collections.Generic.Dictionary<string, object>();

        public void AddField(string fieldName, string value) { m_fields[fieldName] = value; }
        public void AddBinaryData(string fieldName, byte[] contents, string fileName = null, string mimeType = null) { m_fields[fieldName] = contents; }
    }

    public enum FullScreenMovieControlMode { Full = 0, Minimal = 1, CancelOnInput = 2, Hidden = 3 }
}

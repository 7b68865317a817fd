// Stand-in for the Unity engine's audio, particle, physics and animation components: nothing is
// played, emitted or simulated; each holds what is set on it.
using System;

namespace UnityEngine
{
    public class AudioClip : Object
    {
    }

    public class AudioLowPassFilter : Behaviour
    {
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }
        public void Play() { isPlaying = true; }
        public void Play(bool withChildren) { isPlaying = true; }
        public void Stop() { isPlaying = false; }
    }

    /// <summary>The legacy particle emitter.</summary>
    public class ParticleEmitter : Component
    {
        public bool emit { get; set; }
    }

    public class Collider : Component
    {
        public bool enabled { get; set; } = true;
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

    public enum FullScreenMovieControlMode { Full = 0, Hidden = 3 }
}

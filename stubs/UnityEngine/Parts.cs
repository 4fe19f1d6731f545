// Stand-in for the engine's state-only parts: text, audio, renderers, materials, camera, inspector attribute.
using System;

namespace UnityEngine
{
    public class TextMesh : Component { public string text = ""; }

    public class GUIText : Behaviour { public string text = ""; }

    public class AudioClip : Object
    {
        public AudioClip(string name, float length) { this.name = name; this.length = length; }
        public float length { get; }
    }

    public class AudioSource : Behaviour
    {
        double startedAt = double.NegativeInfinity;
        public AudioClip clip;
        public float volume = 1;
        public bool mute;
        public void Play() => startedAt = Time.unscaled;
        /// <summary>
        /// Unlike Unity, which reports real playback, this is only a clock: it is true until the
        /// clip's length has passed in unscaled time since Play.
        /// </summary>
        public bool isPlaying => clip != null && Time.unscaled - startedAt < clip.length - 1e-6;
    }

    public class Material : Object
    {
        public Material(string name) { this.name = name; }
    }

    public class Renderer : Component { public Material material; }

    public class MeshRenderer : Renderer { }

    public class Camera : Behaviour { public float orthographicSize = 5; }

    [AttributeUsage(AttributeTargets.Field)]
    public class HideInInspector : Attribute { }
}

// A stand-in for the Unity engine: animation, sound, camera, renderers and textures. Nothing is
// rendered or heard: GUI keeps what the current frame drew and AudioSource what it played.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Animation : Behaviour
    {
        readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
        string playing;

        public AnimationState this[string name] => states.TryGetValue(name, out AnimationState state) ? state : null;
        public void AddClip(AnimationClip clip, string newName) => states[newName] = new AnimationState { clip = clip };
        public bool IsPlaying(string name) => playing == name;

        /// <summary>
        /// Only records the name: with no clock, IsPlaying stays true until another clip is played,
        /// while Unity's turns false when a non-looping clip ends.
        /// </summary>
        public bool Play(string animation)
        {
            if (!states.ContainsKey(animation)) return false;
            playing = animation;
            return true;
        }
    }

    public class AnimationState
    {
        public AnimationClip clip;
        public float time, speed = 1;
    }

    public class AnimationClip : Object
    {
        public float length;
    }

    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        public bool mute;
        public readonly List<AudioClip> played = new List<AudioClip>();

        public void PlayOneShot(AudioClip clip) => played.Add(clip);
    }

    public class Camera : Behaviour
    {
        public static Camera main => GameObject.FindGameObjectsWithTag("MainCamera").FirstOrDefault()?.GetComponent<Camera>();
    }

    public class Renderer : Component
    {
        public Bounds bounds;
        public Material material = new Material();
    }

    public class MeshRenderer : Renderer
    {
        public bool castShadows = true, receiveShadows = true;
    }

    public class Material : Object
    {
        public Vector2 mainTextureOffset;
    }

    public class Texture : Object
    {
        public int width { get; protected set; }
        public int height { get; protected set; }
    }

    public class Texture2D : Texture
    {
        readonly Color[] pixels;

        public Texture2D(int width, int height)
        {
            this.width = width;
            this.height = height;
            pixels = new Color[width * height];
        }

        public void SetPixels(Color[] colors) => colors.CopyTo(pixels, 0);
        public void SetPixel(int x, int y, Color color) => pixels[y * width + x] = color;
        public Color GetPixel(int x, int y) => pixels[y * width + x];
        /// <summary>
        /// Empty: the pixels live only in this array, where Unity's Apply uploads them to the
        /// graphics card.
        /// </summary>
        public void Apply() { }
    }

    public static class GUI
    {
        /// <summary>What the current frame drew: a texture or a label's text over a rect.</summary>
        public static readonly List<(Rect rect, Texture texture, string text)> drawn = new List<(Rect, Texture, string)>();

        public static void DrawTexture(Rect position, Texture image) => drawn.Add((position, image, null));
        public static void Label(Rect position, string text) => drawn.Add((position, null, text));
    }
}

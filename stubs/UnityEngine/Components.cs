// Stand-in for Unity, not Unity: time, application, cursor, log, attributes, assets and the built-in
// components the scripts use. It draws nothing and plays no sound; it keeps the state the scripts read.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Time
    {
        public static float timeScale = 1f;
        public static float deltaTime { get; internal set; }
    }

    public static class Application
    {
        public static int targetFrameRate = -1;
        /// <summary>
        /// Quit only sets Host.quit and the process keeps running, unlike Unity's player, which
        /// exits.
        /// </summary>
        public static void Quit() => Host.quit = true;
    }

    public enum CursorLockMode { None, Locked }

    public static class Cursor
    {
        public static bool visible = true;
        public static CursorLockMode lockState;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }
    public class SerializeField : Attribute { }
    public class TextAreaAttribute : Attribute { public TextAreaAttribute(int minLines, int maxLines) { } }
    public class RangeAttribute : Attribute { public RangeAttribute(float min, float max) { } }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class RequireComponent : Attribute
    {
        public readonly Type type;
        public RequireComponent(Type type) { this.type = type; }
    }

    public class Material : Object { }
    public class AudioClip : Object { }
    public class Sprite : Object { }
    public class Texture2D : Object { }
    public class ScriptableObject : Object { }

    public class Renderer : Component
    {
        public bool enabled = true;
        Material[] shown = new Material[0];
        /// <summary>
        /// The getter copies the array but hands back the same Material objects, whereas Unity
        /// gives this renderer its own instance of each material.
        /// </summary>
        public Material[] materials { get => (Material[])shown.Clone(); set => shown = (Material[])value.Clone(); }
    }

    public class Camera : Behaviour { }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop, playOnAwake = true;
        public float volume = 1f;
        public bool isPlaying { get; private set; }
        // für die Ansicht des Players: der zuletzt einmal gespielte Klang und wie oft
        public AudioClip oneShot { get; private set; }
        public int oneShots { get; private set; }

        public void Play() => isPlaying = clip != null;
        public void Stop() => isPlaying = false;

        public void PlayOneShot(AudioClip clip, float volumeScale)
        {
            oneShot = clip;
            oneShots++;
        }
    }

    public class Animator : Behaviour
    {
        readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
        public void SetBool(string name, bool value) => bools[name] = value;
        public bool GetBool(string name) => bools.TryGetValue(name, out bool value) && value;
    }

    public class CharacterController : Component
    {
        /// <summary>
        /// Moves by the full motion with no collision, where Unity's CharacterController stops at
        /// colliders.
        /// </summary>
        public void Move(Vector3 motion) => transform.position += motion;
    }

    public enum RenderMode { ScreenSpaceOverlay }

    [RequireComponent(typeof(RectTransform))]
    public class Canvas : Behaviour
    {
        public RenderMode renderMode;
        public int sortingOrder;
    }

    public class CanvasGroup : Behaviour
    {
        public float alpha = 1f;
        public bool blocksRaycasts = true;
    }
}

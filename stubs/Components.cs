// Stand-in for the Unity engine: animator, audio, sprites, time, input, application and resources.
// Nothing is drawn or heard; each part holds the values the scripts set and read.
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>No controller, transitions or clips: Play makes a state current at once.</summary>
    public class Animator : Behaviour
    {
        public float speed = 1;
        internal string state = "";
        internal Dictionary<string, bool> bools = new Dictionary<string, bool>();

        public void Play(string stateName) { state = stateName; }
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) => new AnimatorStateInfo(state);
        public void SetBool(string name, bool value) { bools[name] = value; }
        public bool GetBool(string name) => bools.TryGetValue(name, out bool b) && b;

        internal override Component CloneSettings()
        {
            var copy = (Animator)base.CloneSettings();
            copy.bools = new Dictionary<string, bool>(bools);
            return copy;
        }
    }

    public struct AnimatorStateInfo
    {
        readonly string state;
        internal AnimatorStateInfo(string state) { this.state = state; }
        public bool IsName(string name) => state == name;
    }

    public sealed class AudioClip : Object
    {
        public float length { get; internal set; }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool isPlaying { get; private set; }

        public void Play() { isPlaying = true; }
        public void Pause() { isPlaying = false; }
        public void PlayOneShot(AudioClip clip) => PlayOneShot(clip, 1f);
        public void PlayOneShot(AudioClip clip, float volumeScale) { Host.OneShots.Add((this, clip)); }

        /// <summary>A "One shot audio" object at the point plays the clip and is gone after its length.</summary>
        public static void PlayClipAtPoint(AudioClip clip, Vector3 position)
        {
            Host.ClipsAtPoint.Add((clip, position));
            var go = new GameObject("One shot audio");
            go.transform.position = position;
            AudioSource source = go.AddComponent<AudioSource>();
            source.clip = clip;
            source.Play();
            Destroy(go, clip.length);
        }
    }

    public sealed class Sprite : Object { }

    public class SpriteRenderer : Component
    {
        public Sprite sprite;
        public Color color = Color.white;
    }

    public static class Time
    {
        public static float deltaTime => Host.deltaTime;
        public static float time => (float)Host.time;
        public static float timeScale { get; set; } = 1;
    }

    public static class Input
    {
        public static float GetAxis(string axisName) => Host.Axes.TryGetValue(axisName, out float v) ? v : 0;
        public static bool GetButton(string buttonName) => Host.Buttons.Contains(buttonName);
    }

    public static class Application
    {
        public static void Quit() { Host.QuitRequested = true; }
    }

    public static class Resources
    {
        public static AsyncOperation UnloadUnusedAssets()
        {
            Host.Unloads++;
            return new AsyncOperation { isDone = true, progress = 1 };
        }
    }

    /// <summary>A scene load's progress climbs over frames to 0.9 and waits there for allowSceneActivation.</summary>
    public class AsyncOperation : YieldInstruction
    {
        internal string scene;
        public float progress { get; internal set; }
        public bool isDone { get; internal set; }
        public bool allowSceneActivation { get; set; } = true;
    }
}

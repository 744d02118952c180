// Unity stand-in: scene loading, UI widgets and the video player, with only the members that the
// game's scripts and the host call.
using System;
using System.Collections.Generic;

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name;
    }

    public static class SceneManager
    {
        /// <summary>
        /// The scenes of the build: the host builds each one's objects in code.
        /// </summary>
        public static readonly Dictionary<string, Action> scenes = new();
        internal static string activeScene;

        /// <summary>
        /// The scene loads at the end of the frame; every object not kept by DontDestroyOnLoad is
        /// destroyed.
        /// </summary>
        public static void LoadScene(string sceneName) => Engine.pendingScene = sceneName;

        public static Scene GetActiveScene() => new Scene { name = activeScene };
    }
}

namespace UnityEngine.UI
{
    public class Image : MonoBehaviour
    {
        public Sprite sprite;
    }

    public class Slider : MonoBehaviour
    {
        public float value;
    }
}

namespace UnityEngine.Video
{
    /// <summary>
    /// Plays a clip of length seconds in game time and raises loopPointReached at its end.
    /// </summary>
    public class VideoPlayer : MonoBehaviour
    {
        public delegate void EventHandler(VideoPlayer source);
        public event EventHandler loopPointReached;
        public double length;
        private double time = -1;

        public void Play() => time = 0;

        private void Update()
        {
            if (time < 0)
                return;
            time += Time.deltaTime;
            if (time >= length)
            {
                time = -1;
                loopPointReached?.Invoke(this);
            }
        }
    }
}

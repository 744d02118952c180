// Unity stand-in: assets and the plain components that the game's scripts set, kept as values that
// the host shows. Nothing is drawn and no sound is played.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Material : Object
    {
    }

    public class Sprite : Object
    {
    }

    public class Texture2D : Object
    {
    }

    public class ScriptableObject : Object
    {
    }

    public class MeshRenderer : Component
    {
        public Material material;
    }

    public class AudioSource : Component
    {
        public float volume = 1;

        public void Play()
        {
        }
    }

    public class Animator : Component
    {
        private readonly Dictionary<string, bool> bools = new();

        public void SetBool(string name, bool value) => bools[name] = value;

        public bool GetBool(string name) => bools.TryGetValue(name, out var value) && value;
    }
}

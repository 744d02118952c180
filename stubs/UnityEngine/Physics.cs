// Unity stand-in: box colliders, layers and sphere overlap queries; no forces or collisions. Trigger
// messages are sent by Engine.
using System;

namespace UnityEngine
{
    public abstract class Collider : Component
    {
        public bool isTrigger;
        internal abstract Vector3 min { get; }
        internal abstract Vector3 max { get; }

        internal bool Overlaps(Collider o) =>
            min.x < o.max.x && o.min.x < max.x && min.y < o.max.y && o.min.y < max.y && min.z < o.max.z && o.min.z < max.z;

        /// <summary>
        /// Distance from a point to the nearest point of the box.
        /// </summary>
        internal float Distance(Vector3 p)
        {
            var nearest = new Vector3(Math.Clamp(p.x, min.x, max.x), Math.Clamp(p.y, min.y, max.y), Math.Clamp(p.z, min.z, max.z));
            return (p - nearest).magnitude;
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = new Vector3(1, 1, 1);
        internal override Vector3 min => transform.position + center - size * 0.5f;
        internal override Vector3 max => transform.position + center + size * 0.5f;
    }

    /// <summary>
    /// Marks a body that takes part in trigger messages.
    /// </summary>
    public class Rigidbody : Component
    {
    }

    public static class Physics
    {
        public static Collider[] OverlapSphere(Vector3 position, float radius, int layerMask = ~0) =>
            Engine.Overlap(position, radius, layerMask);
    }

    /// <summary>
    /// Layer names as the project's settings define them: Unity's built-in ones, then the game's.
    /// </summary>
    public struct LayerMask
    {
        private static readonly string[] layers = { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "", "", "Plate", "Ground" };
        public int value;

        public static int NameToLayer(string layerName) => Array.IndexOf(layers, layerName);

        public static int GetMask(params string[] layerNames)
        {
            int mask = 0;
            foreach (var layerName in layerNames)
                if (NameToLayer(layerName) >= 0)
                    mask |= 1 << NameToLayer(layerName);
            return mask;
        }

        public static implicit operator int(LayerMask mask) => mask.value;
        public static implicit operator LayerMask(int value) => new LayerMask { value = value };
    }
}

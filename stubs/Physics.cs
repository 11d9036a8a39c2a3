// Stand-in for the Unity engine: 2D bodies, box colliders and layers. No gravity and no collision
// response: bodies move by their velocity, colliders only report overlaps.
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Unlike Unity, whose NameToLayer returns -1 for an undefined name, this stub registers any
    /// unknown name at once with a new number counting up from 8, so GetMask also sets bits for
    /// unknown names.
    /// </summary>
    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger;
        public Vector2 offset;

        internal virtual Vector2 BoxSize => Vector2.one;
        internal virtual Vector2 BoxCentre => Vector2.zero;

        public bool IsTouchingLayers(int layerMask = -1) => Host.IsTouchingLayers(this, layerMask);
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = Vector2.one;
        internal override Vector2 BoxSize => size;
    }

    public class CapsuleCollider2D : Collider2D
    {
        public Vector2 size = Vector2.one;
        internal override Vector2 BoxSize => size;
    }

    /// <summary>Treated as the box around its points.</summary>
    public class PolygonCollider2D : Collider2D
    {
        public Vector2[] points = { new Vector2(-0.5f, -0.5f), new Vector2(0.5f, -0.5f), new Vector2(0.5f, 0.5f), new Vector2(-0.5f, 0.5f) };

        internal override Vector2 BoxSize => Bounds().size;
        internal override Vector2 BoxCentre => Bounds().centre;

        (Vector2 size, Vector2 centre) Bounds()
        {
            float minX = float.MaxValue, minY = float.MaxValue, maxX = float.MinValue, maxY = float.MinValue;
            foreach (Vector2 p in points)
            {
                minX = System.Math.Min(minX, p.x); maxX = System.Math.Max(maxX, p.x);
                minY = System.Math.Min(minY, p.y); maxY = System.Math.Max(maxY, p.y);
            }
            return (new Vector2(maxX - minX, maxY - minY), new Vector2((minX + maxX) / 2, (minY + maxY) / 2));
        }

        internal override Component CloneSettings()
        {
            var copy = (PolygonCollider2D)base.CloneSettings();
            copy.points = (Vector2[])points.Clone();
            return copy;
        }
    }

    public static class LayerMask
    {
        static readonly Dictionary<string, int> layers = new Dictionary<string, int> { ["Default"] = 0 };

        public static int NameToLayer(string name)
        {
            if (!layers.TryGetValue(name, out int layer)) layers[name] = layer = layers.Count + 7;
            return layer;
        }

        public static int GetMask(params string[] names)
        {
            int mask = 0;
            foreach (string n in names) mask |= 1 << NameToLayer(n);
            return mask;
        }
    }
}

// Stand-in for Unity's UnityEngine: only the members the plugin calls. Resources holds the four game
// assets that the plugin loads, each one shared instance; it is no engine and renders nothing.
using System;
using System.Collections.Generic;
using System.Linq;
using RoR2.Projectile;
using RoR2.Skills;

namespace UnityEngine
{
    public class Object
    {
    }

    public class Component : Object
    {
    }

    public class MonoBehaviour : Component
    {
    }

    public class ScriptableObject : Object
    {
    }

    public class Transform : Component
    {
        public Vector3 localScale = new Vector3(1f, 1f, 1f);
    }

    public class GameObject : Object
    {
        private readonly Component[] components;

        internal GameObject(params Component[] components)
        {
            this.components = components;
        }

        public Transform transform { get; } = new Transform();

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
    }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public override string ToString() => $"({x}, {y}, {z})";
    }

    public static class Resources
    {
        private static readonly Dictionary<string, Object> assets = new(StringComparer.OrdinalIgnoreCase)
        {
            ["prefabs/projectiles/fmjramping"] = new GameObject(),
            ["prefabs/projectileghosts/fmjrampingghost"] = new GameObject(),
            ["prefabs/projectiles/CommandoGrenadeProjectile"] = new GameObject(new ProjectileImpactExplosion()),
            ["skilldefs/commandobody/CommandoBodyRoll"] = new SkillDef(),
        };

        /// <summary>
        /// Reads a fixed table of four assets; Unity loads from Resources folders, and like Unity,
        /// an unknown path gives null.
        /// </summary>
        public static T Load<T>(string path) where T : Object => assets.TryGetValue(path, out var asset) ? asset as T : null;
    }
}

// Stands in for the Unity engine's value types, math, assets and attributes: Mathf, Random, Vector3, Color, Rect, AnimationCurve, AudioClip, ParticleSystem, Font, Material, Texture.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Mathf
    {
        public static float Floor(float f)
        {
            return (float)Math.Floor(f);
        }

        public static int Clamp(int value, int min, int max)
        {
            return value < min ? min : value > max ? max : value;
        }

        public static int Max(int a, int b)
        {
            return a > b ? a : b;
        }
    }

    public static class Random
    {
        static readonly System.Random random = new System.Random();

        /// <summary>From min up to but not including max (min when max is not above it).</summary>
        public static int Range(int min, int max)
        {
            return max > min ? random.Next(min, max) : min;
        }

        /// <summary>From min to max, both included.</summary>
        public static float Range(float min, float max)
        {
            return min + (float)random.NextDouble() * (max - min);
        }
    }

    [Serializable]
    public struct Vector3
    {
        public float x;
        public float y;
        public float z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }
    }

    [Serializable]
    public struct Color
    {
    }

    [Serializable]
    public struct Rect
    {
        public Rect(float x, float y, float width, float height)
        {
            this.x = x;
            this.y = y;
            this.width = width;
            this.height = height;
        }

        public float x { get; }
        public float y { get; }
        public float width { get; }
        public float height { get; }
    }

    /// <summary>
    /// Holds its two keys; nothing here evaluates it.
    /// </summary>
    [Serializable]
    public class AnimationCurve
    {
        float[] keys = new float[0];
        bool smooth;

        public static AnimationCurve Linear(float timeStart, float valueStart, float timeEnd, float valueEnd)
        {
            return new AnimationCurve { keys = new[] { timeStart, valueStart, timeEnd, valueEnd } };
        }

        public static AnimationCurve EaseInOut(float timeStart, float valueStart, float timeEnd, float valueEnd)
        {
            return new AnimationCurve { keys = new[] { timeStart, valueStart, timeEnd, valueEnd }, smooth = true };
        }
    }

    public class AudioClip : Object
    {
    }

    public class ParticleSystem : Component
    {
        public float startSize { get; set; } = 1f;
    }

    public class Texture : Object
    {
        internal Texture()
        {
        }
    }

    public class Material : Object
    {
        internal Material()
        {
        }

        public Texture mainTexture { get; set; }
    }

    /// <summary>
    /// A dynamic font. RequestCharactersInTexture records the characters in requestedCharacters.
    /// </summary>
    public class Font : Object
    {
        public Material material { get; set; } = new Material { mainTexture = new Texture() };

        /// <summary>Stand-in only: every character requested so far.</summary>
        public readonly HashSet<char> requestedCharacters = new HashSet<char>();

        public void RequestCharactersInTexture(string characters)
        {
            requestedCharacters.UnionWith(characters);
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class HideInInspector : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Method)]
    public sealed class ContextMenu : Attribute
    {
        public ContextMenu(string itemName)
        {
        }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class AddComponentMenu : Attribute
    {
        public AddComponentMenu(string menuName)
        {
        }
    }

    /// <summary>
    /// AddComponent adds the required component first when the object lacks it.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class RequireComponent : Attribute
    {
        public Type m_Type0;

        public RequireComponent(Type requiredComponent)
        {
            m_Type0 = requiredComponent;
        }
    }
}

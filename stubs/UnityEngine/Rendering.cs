// Stand-in for Unity's engine (UnityEngine): renderers and materials hold colours and draw
// nothing; vectors, colours and the little maths the scripts use.
using System;

namespace UnityEngine
{
    public class Material
    {
        public Color color;

        public Material()
        {
        }

        /// <summary>
        /// This stub copies only the colour, whereas Unity's copy constructor copies every property
        /// of the source material.
        /// </summary>
        public Material(Material source)
        {
            color = source.color;
        }
    }

    public class Renderer : Component
    {
        public Material sharedMaterial;
        private Material instance;

        /// <summary>
        /// The renderer's own copy of its shared material, made on first use, so a colour set on it
        /// stays on this renderer.
        /// </summary>
        public Material material
        {
            get
            {
                if (instance == null)
                {
                    instance = new Material(sharedMaterial);
                    sharedMaterial = instance;
                }
                return instance;
            }
        }

        public Material[] materials => new[] { material };
    }

    public class MeshRenderer : Renderer
    {
    }

    public class Sprite
    {
        public string name;
    }

    public struct Color
    {
        public float r, g, b, a;

        public Color(float r, float g, float b, float a)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }

        public static Color clear => new Color(0, 0, 0, 0);
        public static Color cyan => new Color(0, 1, 1, 1);
        public static Color blue => new Color(0, 0, 1, 1);

        public static Color Lerp(Color a, Color b, float t)
        {
            t = Math.Clamp(t, 0, 1);
            return new Color(a.r + (b.r - a.r) * t, a.g + (b.g - a.g) * t, a.b + (b.b - a.b) * t, a.a + (b.a - a.a) * t);
        }

        public override string ToString()
        {
            return string.Format("RGBA({0:F3}, {1:F3}, {2:F3}, {3:F3})", r, g, b, a);
        }
    }

    public struct Vector2
    {
        public float x, y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }

        public override string ToString()
        {
            return string.Format("({0:F2}, {1:F2})", x, y);
        }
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

        /// <summary>
        /// Here any index but 0 or 1 gives z, and the indexer is read-only; Unity's Vector3 indexer
        /// throws for an index outside 0 to 2 and can also be set.
        /// </summary>
        public float this[int index] => index == 0 ? x : index == 1 ? y : z;

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);

        public override string ToString()
        {
            return string.Format("({0:F2}, {1:F2}, {2:F2})", x, y, z);
        }
    }

    public static class Mathf
    {
        public const float PI = (float)Math.PI;

        public static float Sin(float f)
        {
            return (float)Math.Sin(f);
        }
    }
}

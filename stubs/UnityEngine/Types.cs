// A stand-in for the Unity engine: vectors, colours and the components that the scripts use.
using System;
using System.Linq;

namespace UnityEngine
{
    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 forward { get { return new Vector3(0, 0, 1); } }

        public Vector3 normalized
        {
            get
            {
                float length = Distance(this, new Vector3());
                return length == 0 ? this : this * (1 / length);
            }
        }

        public static float Distance(Vector3 a, Vector3 b)
        {
            Vector3 d = a - b;
            return (float)Math.Sqrt(d.x * d.x + d.y * d.y + d.z * d.z);
        }

        public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
        public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
        public static Vector3 operator *(Vector3 a, float k) { return new Vector3(a.x * k, a.y * k, a.z * k); }
        public static Vector3 operator *(float k, Vector3 a) { return a * k; }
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
    }

    public class Material
    {
        public Color color;
    }

    public class Renderer : Component
    {
        public Material material = new Material();
    }

    public class SpriteRenderer : Renderer
    {
        public Color color;
        public Sprite sprite;
    }

    public class Sprite : Object
    {
    }

    public class Collider : Component
    {
        public bool enabled = true;
    }

    public class Collider2D : Component
    {
    }

    public class TextMesh : Component
    {
        public string text;
    }

    public class Camera : Component
    {
        /// <summary>
        /// This returns the first camera found, whereas Unity returns the first enabled camera
        /// tagged MainCamera.
        /// </summary>
        public static Camera main { get { return FindObjectsOfType<Camera>().FirstOrDefault(); } }

        /// <summary>
        /// This only adds the camera's position, whereas Unity maps screen pixels through the
        /// camera's projection.
        /// </summary>
        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            return transform.position + position;
        }
    }
}

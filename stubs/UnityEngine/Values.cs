// Stand-in for the Unity engine's value types: the plain members that the scripts in src/ use.
using System;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x, y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }

        public override string ToString() => $"{x:0.##},{y:0.##}";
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

        public float magnitude => (float)Math.Sqrt(x * x + y * y + z * z);

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);

        /// <summary>
        /// Unity wraps vectors in parentheses with spaces after commas; this stub writes 10,0,22,
        /// up to two decimals, the form the tests compare positions with.
        /// </summary>
        public override string ToString() => $"{x:0.##},{y:0.##},{z:0.##}";
    }

    // Plain: it keeps the Euler angles it was made from.
    public struct Quaternion
    {
        Vector3 euler;

        public static Quaternion Euler(float x, float y, float z) => new Quaternion { euler = new Vector3(x, y, z) };

        // Each angle in 0-360.
        public Vector3 eulerAngles => new Vector3(Wrap(euler.x), Wrap(euler.y), Wrap(euler.z));

        static float Wrap(float angle) => (angle % 360 + 360) % 360;
    }

    public struct Rect
    {
        public float x, y, width, height;

        public Rect(float x, float y, float width, float height)
        {
            this.x = x;
            this.y = y;
            this.width = width;
            this.height = height;
        }

        public Vector2 center => new Vector2(x + width / 2, y + height / 2);

        public bool Contains(Vector2 point) => point.x >= x && point.x < x + width && point.y >= y && point.y < y + height;

        public override string ToString() => $"{x:0.#},{y:0.#} {width:0.#}x{height:0.#}";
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

        public static Color white => new Color(1, 1, 1, 1);
        public static Color gray => new Color(0.5f, 0.5f, 0.5f, 1);
        public static Color red => new Color(1, 0, 0, 1);
        public static Color yellow => new Color(1, 0.92f, 0.016f, 1);

        public override string ToString() => $"{r:0.##},{g:0.##},{b:0.##},{a:0.##}";
    }

    // Plain: it holds only the turn that GUIUtility.RotateAroundPivot adds.
    public struct Matrix4x4
    {
        internal float turn;

        /// <summary>
        /// Here identity is the default struct with no turn, while Unity's identity has ones on its
        /// diagonal.
        /// </summary>
        public static Matrix4x4 identity => new Matrix4x4();
    }

    public class Mathf
    {
        public static float Abs(float f) => Math.Abs(f);
    }
}

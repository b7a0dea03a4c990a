// Stand-in for the Unity engine's math types (Vector2, Vector3, Quaternion, Mathf, Color, Color32),
// with only what the game's scripts use. System.Numerics does the arithmetic.
using N = System.Numerics;

namespace UnityEngine
{
    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z = 0f)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 zero => new Vector3(0, 0, 0);
        public static Vector3 one => new Vector3(1, 1, 1);
        public static Vector3 right => new Vector3(1, 0, 0);
        public static Vector3 forward => new Vector3(0, 0, 1);

        internal N.Vector3 Num => new N.Vector3(x, y, z);
        internal static Vector3 From(N.Vector3 v) => new Vector3(v.X, v.Y, v.Z);

        public static Vector3 operator +(Vector3 a, Vector3 b) => From(a.Num + b.Num);
        public static Vector3 operator -(Vector3 a, Vector3 b) => From(a.Num - b.Num);
        public static Vector3 operator -(Vector3 a) => From(-a.Num);
        public static Vector3 operator *(Vector3 a, float d) => From(a.Num * d);

        public static float Distance(Vector3 a, Vector3 b) => N.Vector3.Distance(a.Num, b.Num);

        public static Vector3 Lerp(Vector3 a, Vector3 b, float t) => From(N.Vector3.Lerp(a.Num, b.Num, Mathf.Clamp(t, 0, 1)));

        public override string ToString() => "(" + x.ToString("f2") + ", " + y.ToString("f2") + ", " + z.ToString("f2") + ")";
    }

    public struct Vector2
    {
        public float x, y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }

        public static Vector2 operator *(Vector2 a, float d) => new Vector2(a.x * d, a.y * d);
        public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
        public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);
    }

    public struct Quaternion
    {
        N.Quaternion q;

        public static Quaternion identity => new Quaternion { q = N.Quaternion.Identity };

        public static Quaternion AngleAxis(float angle, Vector3 axis)
        {
            return new Quaternion { q = N.Quaternion.CreateFromAxisAngle(N.Vector3.Normalize(axis.Num), angle * Mathf.PI / 180) };
        }

        /// <summary>
        /// Turns about z, then x, then y, as Unity does.
        /// </summary>
        public static Quaternion Euler(Vector3 euler)
        {
            return AngleAxis(euler.y, new Vector3(0, 1, 0)) * AngleAxis(euler.x, Vector3.right) * AngleAxis(euler.z, Vector3.forward);
        }

        public static Quaternion Inverse(Quaternion a) => new Quaternion { q = N.Quaternion.Inverse(a.q) };

        public static Quaternion operator *(Quaternion a, Quaternion b) => new Quaternion { q = a.q * b.q };

        public static Vector3 operator *(Quaternion a, Vector3 v) => Vector3.From(N.Vector3.Transform(v.Num, a.q));

        /// <summary>
        /// The z, x, y angles of Euler, each in 0 to 360.
        /// </summary>
        public Vector3 eulerAngles
        {
            get
            {
                float x = q.X, y = q.Y, z = q.Z, w = q.W;
                float sinX = Mathf.Clamp(-2 * (y * z - x * w), -1, 1);
                float ax = (float)System.Math.Asin(sinX), ay, az;
                if (System.Math.Abs(sinX) < 0.99999f)
                {
                    ay = Mathf.Atan2(2 * (x * z + y * w), 1 - 2 * (x * x + y * y));
                    az = Mathf.Atan2(2 * (x * y + z * w), 1 - 2 * (x * x + z * z));
                }
                else
                {
                    ay = Mathf.Atan2(-2 * (x * z - y * w), 1 - 2 * (y * y + z * z));
                    az = 0;
                }
                return new Vector3(Wrap(ax), Wrap(ay), Wrap(az));
            }
        }

        static float Wrap(float radians)
        {
            float degrees = radians * 180 / Mathf.PI % 360;
            return degrees < 0 ? degrees + 360 : degrees;
        }
    }

    public static class Mathf
    {
        public const float PI = (float)System.Math.PI;

        public static float Atan2(float y, float x) => (float)System.Math.Atan2(y, x);

        public static float Min(float a, float b) => a < b ? a : b;

        public static float Clamp(float value, float min, float max) => value < min ? min : value > max ? max : value;
    }

    public struct Color
    {
        public float r, g, b, a;

        public Color(float r, float g, float b, float a = 1f)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }
    }

    public struct Color32
    {
        public byte r, g, b, a;

        public Color32(byte r, byte g, byte b, byte a)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }

        public static implicit operator Color(Color32 c) => new Color(c.r / 255f, c.g / 255f, c.b / 255f, c.a / 255f);
    }
}

// Stand-in for the Unity engine (not Unity's code): the value types and maths that the game's
// scripts use. Rotations are kept as Euler angles, which is all the scripts need.
namespace UnityEngine
{
    public enum Space
    {
        World,
        Self,
    }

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

        public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
        public static Vector3 one { get { return new Vector3(1, 1, 1); } }
        public static Vector3 up { get { return new Vector3(0, 1, 0); } }
        public static Vector3 left { get { return new Vector3(-1, 0, 0); } }
        public static Vector3 right { get { return new Vector3(1, 0, 0); } }

        public static Vector3 operator +(Vector3 a, Vector3 b)
        {
            return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        }

        public static Vector3 operator -(Vector3 a, Vector3 b)
        {
            return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        }

        public static Vector3 operator *(Vector3 a, float d)
        {
            return new Vector3(a.x * d, a.y * d, a.z * d);
        }
    }

    public struct Vector2
    {
        public float x;
        public float y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }

        public static Vector2 operator -(Vector2 a, Vector2 b)
        {
            return new Vector2(a.x - b.x, a.y - b.y);
        }

        public static implicit operator Vector2(Vector3 v)
        {
            return new Vector2(v.x, v.y);
        }

        public static implicit operator Vector3(Vector2 v)
        {
            return new Vector3(v.x, v.y, 0);
        }
    }

    public struct Quaternion
    {
        Vector3 vctEuler;

        /// <summary>
        /// Each angle is kept within 0 to 360, as Unity reports them.
        /// </summary>
        public static Quaternion Euler(Vector3 euler)
        {
            Quaternion Rot;
            Rot.vctEuler = new Vector3(Repeat(euler.x), Repeat(euler.y), Repeat(euler.z));
            return Rot;
        }

        /// <summary>
        /// This returns the angles exactly as Euler stored them, whereas Unity derives them from a
        /// real quaternion and can report a different but equal set, such as for an x past 90.
        /// </summary>
        public Vector3 eulerAngles { get { return vctEuler; } }

        // Composes two rotations by adding their angles, which is exact for turns about one axis.
        public static Quaternion operator *(Quaternion a, Quaternion b)
        {
            return Euler(a.vctEuler + b.vctEuler);
        }

        static float Repeat(float fAngle)
        {
            fAngle %= 360.0f;
            return fAngle < 0 ? fAngle + 360.0f : fAngle;
        }
    }

    public struct Color
    {
        public float r;
        public float g;
        public float b;
        public float a;

        public Color(float r, float g, float b, float a = 1.0f)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }

        public static Color white { get { return new Color(1, 1, 1); } }
    }

    public static class Mathf
    {
        public static float Abs(float f)
        {
            return System.Math.Abs(f);
        }

        public static int Min(params int[] values)
        {
            // An empty array throws here, whereas Unity's Mathf.Min returns 0.
            int nMin = values[0];
            foreach (int nValue in values)
                nMin = System.Math.Min(nMin, nValue);
            return nMin;
        }
    }

    public static class Random
    {
        static readonly System.Random Rand = new System.Random();

        /// <summary>
        /// The max is exclusive: Range(0, 20) gives 0 to 19.
        /// </summary>
        public static int Range(int minInclusive, int maxExclusive)
        {
            return maxExclusive <= minInclusive ? minInclusive : Rand.Next(minInclusive, maxExclusive);
        }
    }
}

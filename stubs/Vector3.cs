// Stand-in for Unity's Vector3: a 3D point or direction, with Distance and Slerp.
using System;

namespace UnityEngine
{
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

        public Vector3(float x, float y) : this(x, y, 0)
        {
        }

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
        public static Vector3 operator /(Vector3 a, float d) => new Vector3(a.x / d, a.y / d, a.z / d);

        public float magnitude => (float)Math.Sqrt((double)x * x + (double)y * y + (double)z * z);

        // Unit length, or zero for a (near) zero vector
        public Vector3 normalized
        {
            get
            {
                float m = magnitude;
                return m > 1e-5f ? this / m : new Vector3(0, 0, 0);
            }
        }

        public static float Distance(Vector3 a, Vector3 b)
        {
            return (a - b).magnitude;
        }

        // Turns a's direction toward b's along the great arc, with the length going linearly;
        // linear when either is zero length or they are (anti)parallel
        public static Vector3 Slerp(Vector3 a, Vector3 b, float t)
        {
            t = Math.Clamp(t, 0f, 1f);
            float ma = a.magnitude;
            float mb = b.magnitude;
            Vector3 lerp = a + (b - a) * t;
            if (ma < 1e-6f || mb < 1e-6f)
            {
                return lerp;
            }
            Vector3 ua = a / ma;
            Vector3 ub = b / mb;
            double dot = Math.Clamp((double)ua.x * ub.x + (double)ua.y * ub.y + (double)ua.z * ub.z, -1, 1);
            double angle = Math.Acos(dot);
            double sin = Math.Sin(angle);
            if (sin < 1e-6)
            {
                return lerp;
            }
            float wa = (float)(Math.Sin((1 - t) * angle) / sin);
            float wb = (float)(Math.Sin(t * angle) / sin);
            return (ua * wa + ub * wb) * (ma + (mb - ma) * t);
        }
    }
}

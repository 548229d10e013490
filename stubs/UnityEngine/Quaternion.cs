// Stand-in for Unity's engine, not Unity's code: rotations as unit quaternions, Euler angles in Unity's order (z, x, y).
using System;

namespace UnityEngine
{
    public struct Quaternion
    {
        public float x, y, z, w;

        public Quaternion(float x, float y, float z, float w)
        {
            this.x = x;
            this.y = y;
            this.z = z;
            this.w = w;
        }

        public static Quaternion identity => new Quaternion(0, 0, 0, 1);

        public static Quaternion Euler(float x, float y, float z)
        {
            return AngleAxis(y, Vector3.up) * AngleAxis(x, Vector3.right) * AngleAxis(z, Vector3.forward);
        }

        /// <summary>
        /// Private here, whereas Unity's Quaternion.AngleAxis is public.
        /// </summary>
        private static Quaternion AngleAxis(float angle, Vector3 axis)
        {
            float half = angle / Mathf.Rad2Deg / 2;
            return new Quaternion(axis.x * MathF.Sin(half), axis.y * MathF.Sin(half), axis.z * MathF.Sin(half), MathF.Cos(half));
        }

        public static Quaternion Inverse(Quaternion q) => new Quaternion(-q.x, -q.y, -q.z, q.w);

        public static Quaternion Slerp(Quaternion a, Quaternion b, float t)
        {
            t = Mathf.Clamp(t, 0, 1);
            float cosine = a.x * b.x + a.y * b.y + a.z * b.z + a.w * b.w;
            float sign = cosine < 0 ? -1 : 1;
            float angle = MathF.Acos(Math.Min(cosine * sign, 1));
            float weightA = angle < 1e-4f ? 1 - t : MathF.Sin((1 - t) * angle) / MathF.Sin(angle);
            float weightB = (angle < 1e-4f ? t : MathF.Sin(t * angle) / MathF.Sin(angle)) * sign;
            return new Quaternion(weightA * a.x + weightB * b.x, weightA * a.y + weightB * b.y,
                weightA * a.z + weightB * b.z, weightA * a.w + weightB * b.w);
        }

        public static Quaternion operator *(Quaternion a, Quaternion b)
        {
            return new Quaternion(
                a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
                a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
                a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
                a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
        }

        public static Vector3 operator *(Quaternion q, Vector3 v)
        {
            Vector3 axis = new Vector3(q.x, q.y, q.z);
            Vector3 twice = 2 * Vector3.Cross(axis, v);
            return v + q.w * twice + Vector3.Cross(axis, twice);
        }
    }
}

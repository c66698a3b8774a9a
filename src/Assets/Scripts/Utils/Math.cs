/*
 * Vector2 helpers: a per-axis near-equality test within 0.01, and an interpolation that eases t
 * with a smootherstep curve before lerping.
 */
using System;
using UnityEngine;

namespace Utils
{
    public static class Math
    {
        static float EPSILON = 0.01f;

        public static bool NearlyEquals(this Vector2 thisVec, Vector2 other)
        {
            return Mathf.Abs(thisVec.x - other.x) < EPSILON && Mathf.Abs(thisVec.y - other.y) < EPSILON;
        }

        public static Vector2 SLerp(Vector2 from, Vector2 to, float t)
        {
            // Computes 6t^5 - 15t^4 + 10t^3; t = 0.25 becomes about 0.104.
            t = t * t * t * (t * (6f * t - 15f) + 10f);
            return new Vector2(from.x + t * (to.x - from.x), from.y + t * (to.y - from.y));
        }
    }

}

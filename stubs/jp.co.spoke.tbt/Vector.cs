// Stand-in for the studio's shared toolkit jp.co.spoke.tbt (not in this repository): vector helpers.
using UnityEngine;

namespace jp.co.spoke.tbt.utils
{
    public static class Vector
    {
        /// <summary>v with y added to its y.</summary>
        public static Vector3 AddY(Vector3 v, float y)
        {
            v.y += y;
            return v;
        }
    }
}

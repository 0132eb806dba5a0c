/*
 * SetZ returns the vector with z replaced; the caller's struct is left untouched.
 */
using UnityEngine;

namespace Library.Extensions
{
    public static class Vector3Extension
    {
        public static Vector3 SetZ(this Vector3 vector, float z)
        {
            vector.z = z;
            return vector;
        }
    }
}

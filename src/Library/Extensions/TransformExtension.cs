using UnityEngine;

namespace Library.Extensions
{
    public static class TransformExtension
    {
        // The first T on this transform or any parent, active or not.
        public static T GetComponentInParentRecursivly<T>(this Transform transform)
        {
            for (var t = transform; t != null; t = t.parent)
            {
                var component = t.GetComponent<T>();
                // The component is compared as a Unity Object, so a missing or destroyed one
                // counts as null.
                if (component as Object != null)
                    return component;
            }
            return default;
        }
    }
}

using UnityEngine;

namespace Library.Extensions
{
    public static class ComponentExtension
    {
        /// <summary>
        /// Builds the full hierarchy path, root first, e.g. "Canvas.Panel.Button" for a Button
        /// under Panel under Canvas.
        /// </summary>
        public static string GetAnalyticsName(this Component component)
        {
            string analyticsName = component.name;
            Transform walker = component.transform;
            while (walker.parent != null)
            {
                analyticsName = walker.parent.name + "." + analyticsName;
                walker = walker.parent;
            }
            return analyticsName;
        }
    }
}

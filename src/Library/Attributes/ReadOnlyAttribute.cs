using UnityEngine;

namespace Library.Attributes
{
    // Marks a field the inspector shows but does not let edit.
    public class ReadOnlyAttribute : PropertyAttribute
    {
    }
}

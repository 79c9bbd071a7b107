/*
 * Base for components that refresh their display from a content value.
 */
using UnityEngine;

namespace rennobex.extensionOut.table
{
    public abstract class ContentDisplayerChildBehavior<T> : MonoBehaviour
    {
        public abstract void UpdateDisplay(T content);
    }
}

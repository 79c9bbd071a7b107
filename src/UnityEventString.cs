/*
 * Serializable event that passes one string to its listeners.
 */
using System;
using UnityEngine.Events;

namespace rennobex.extensionOut
{
    [Serializable]
    public class UnityEventString : UnityEvent<string> { }
}

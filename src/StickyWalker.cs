/*
 * Holds a speed scaler that other code can set.
 */
using UnityEngine;

public class StickyWalker : MonoBehaviour
{
    public ValueScaler SpeedScale { get; set; }
}

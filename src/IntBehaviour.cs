/*
 * Holds an integer and raises ValueChanged with the difference each time a set changes it, e.g. 3
 * to 7 passes 4; equal values raise nothing.
 */
using UnityEngine;

public class IntBehaviour : MonoBehaviour
{
    public delegate void ValueChangedHandler(IntBehaviour source, int amount);

    public event ValueChangedHandler ValueChanged;

    public int Value
    {
        get => value;
        set
        {
            int old = this.value;
            this.value = value;
            if (value != old)
            {
                ValueChanged?.Invoke(this, value - old);
            }
        }
    }

    [SerializeField]
    int value;
}

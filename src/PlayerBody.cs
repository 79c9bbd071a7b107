/*
 * Holds the animation speed scale, the head's rigidbody and a stickiness flag that is on by
 * default.
 */
using UnityEngine;

public class PlayerBody : MonoBehaviour
{
    public ValueScaler animationSpeedScale;
    public Rigidbody headRigidbody;

    public bool IsSticky
    {
        get => isSticky;
        set => isSticky = value;
    }

    [SerializeField]
    bool isSticky = true;
}

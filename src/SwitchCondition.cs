/*
 * Base for components reporting whether a condition holds, with a description.
 */
using UnityEngine;

public abstract class SwitchCondition : MonoBehaviour
{
    public abstract bool HasMetCondition { get; }
    public abstract string ConditionDescription { get; }
}

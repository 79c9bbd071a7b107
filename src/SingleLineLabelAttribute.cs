/*
 * A property attribute with no members of its own.
 */
using UnityEngine;

namespace LM
{
    public class SingleLineLabelAttribute : PropertyAttribute { }
}

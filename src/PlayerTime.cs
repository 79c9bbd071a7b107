/*
 * Empty component with no members of its own.
 */
using UnityEngine;

public class PlayerTime : MonoBehaviour { }

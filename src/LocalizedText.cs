/*
 * Empty component; it adds no members to MonoBehaviour.
 */
using UnityEngine;

public class LocalizedText : MonoBehaviour { }

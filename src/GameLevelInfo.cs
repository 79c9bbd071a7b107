/*
 * Asset holding one level's number, read-only from code.
 */
using UnityEngine;

public class GameLevelInfo : ScriptableObject
{
    public int LevelNumber => levelNumber;

    [SerializeField]
    int levelNumber;
}

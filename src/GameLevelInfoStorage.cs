/*
 * Instance loads the game_level_info_storage asset from Resources on first use and caches it;
 * while it is missing, each access retries the load.
 */
using System.Collections.Generic;
using UnityEngine;

public class GameLevelInfoStorage : ScriptableObject
{
    public static GameLevelInfoStorage Instance
    {
        get
        {
            if (instance == null)
            {
                instance = Resources.Load<GameLevelInfoStorage>("game_level_info_storage");
            }
            return instance;
        }
    }

    public List<GameLevelInfo> Infos => infos;

    static GameLevelInfoStorage instance;

    [SerializeField]
    List<GameLevelInfo> infos;
}

using UnityEngine;

/// <summary>
/// Game environment state.
/// </summary>
public abstract class GameSceneState : SimpleFsmStateMonobehavior<GameSceneController, GameSceneController.StateTypes>
{
}

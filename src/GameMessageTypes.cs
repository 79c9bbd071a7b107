/// <summary>
/// Message kinds that Messenger keys its listeners by.
/// </summary>
public enum GameMessageTypes
{
    Finish,
    PlayerDead
}

// Stand-in for the Rewired input plug-in (no input device on these machines): ReInput.players.GetPlayer(id)
// gives a Player whose buttons and axes are set by SetButton and SetAxis in place of a device.
using System.Collections.Generic;
using UnityEngine;

namespace Rewired;

public static class ReInput
{
    public static PlayerHelper players { get; } = new PlayerHelper();
}

public sealed class PlayerHelper
{
    readonly Dictionary<int, Player> players = new Dictionary<int, Player>();

    public Player GetPlayer(int playerId)
    {
        if (!players.TryGetValue(playerId, out Player player))
        {
            players[playerId] = player = new Player();
        }
        return player;
    }

    internal void Clear() => players.Clear();
}

public sealed class Player
{
    readonly Dictionary<string, int> pressedFrames = new Dictionary<string, int>();
    readonly Dictionary<string, float> axes = new Dictionary<string, float>();

    /// <summary>
    /// A press counts as "down" in the next frame that runs.
    /// </summary>
    public void SetButton(string actionName, bool held)
    {
        if (!held)
        {
            pressedFrames.Remove(actionName);
        }
        else if (!GetButton(actionName))
        {
            pressedFrames[actionName] = Time.frameCount + 1;
        }
    }

    public void SetAxis(string actionName, float value) => axes[actionName] = value;

    public bool GetButton(string actionName) => pressedFrames.ContainsKey(actionName);

    public bool GetButtonDown(string actionName) => pressedFrames.TryGetValue(actionName, out int frame) && frame == Time.frameCount;

    public float GetAxis(string actionName) => axes.TryGetValue(actionName, out float value) ? value : 0;
}

/*
 * A switch condition that is met when the player's genre setting equals the selected genre, with a
 * description that embeds the selected value.
 */
using UnityEngine;

/// <summary>
/// Switch condition player genre.
/// </summary>
public class SwitchConditionPlayerGenre : SwitchCondition
{
    public PlayerGenreSetting.PlayerGenreType genre;

    public override bool HasMetCondition
    {
        get
        {
            return Player.Instance.GenreSetting.MyGenre == genre;
        }
    }

    public override string ConditionDescription
    {
        get
        {
            return string.Format("当前角色性别(Genre)为{0}", genre);
        }
    }
}

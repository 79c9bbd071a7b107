/// <summary>
/// Switch condition current level index must be equal to specified index.
/// </summary>
public class SwitchConditionCurrentLevelIndex : SwitchCondition
{
    public int levelIndex;

    public override bool HasMetCondition
    {
        get
        {
            // Compares the 0-based index, so a levelIndex of 0 means level 1.
            return TempGameData.currentLevelIndex == levelIndex;
        }
    }

    public override string ConditionDescription
    {
        get
        {
            return string.Format("当前游戏关卡序号(index)为{0}", levelIndex);
        }
    }
}

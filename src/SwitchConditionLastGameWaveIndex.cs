/// <summary>
/// Switch condition last game wave index.
/// </summary>
public class SwitchConditionLastGameWaveIndex : SwitchCondition
{
    /// <summary>
    /// The threshold is inclusive: with 5, a last wave index of 5 or more meets the condition.
    /// </summary>
    public int greaterOrEqualIndex = 5;

    public override bool HasMetCondition
    {
        get
        {
            return TempGameData.lastGameWaveIndex >= greaterOrEqualIndex;
        }
    }

    public override string ConditionDescription
    {
        get
        {
            // The description is built from the current threshold, so it follows any change to
            // that field.
            return string.Format("最近一次玩到关卡序号 >= {0}", greaterOrEqualIndex);
        }
    }
}

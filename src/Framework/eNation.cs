/// <summary>
/// The four values GameConfig.nation can take, numbered 0 to 3 in declaration order.
/// </summary>
public enum eNation
{
    Nation_CN,
    JP,
    OVERSEA,
    PIS
}

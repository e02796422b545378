/// <summary>
/// Settings of the running game; the game sets them before the SDK layer starts.
/// </summary>
public static class GameConfig
{
    public static eNation nation;
    public static string strLanguage;
    public static string strDeviceId;
    public static string strIDFA;
}

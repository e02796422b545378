/// <summary>
/// Header fields of the game's tracking points; the game fills them.
/// </summary>
public class BuryPointManager
{
    /// <summary>
    /// Created on the first Instance() call and then shared, so every later call returns the same
    /// object and fields set through it are seen by every reader.
    /// </summary>
    private static BuryPointManager instance;

    public static BuryPointManager Instance()
    {
        if (instance == null)
            instance = new BuryPointManager();
        return instance;
    }

    /// <summary>
    /// Each field stays null until the game assigns it.
    /// </summary>
    public string strIsNewPassPort;
    public string strPlayerId;
    public string strUUId;
    public string strChannelId;
    public string strPlatform;
    public string strLocalVersion;
    public string strLocalVersionCode;
    public string strUpdateVersion;
    public string strUpdateVersionCode;
    public string strDeviceId;
    public string strTDID;
    public string strHDID;
    public string strAFID;
    public string strIDFA;
    public string strGid;
}

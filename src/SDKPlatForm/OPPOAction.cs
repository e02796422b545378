namespace SDKPlatForm
{
    /// <summary>
    /// Result codes of the purchase plugin's actions.
    /// </summary>
    public enum OPPOAction
    {
        InitSuccess,
        InitFail,
        DarenCPSuccess,
        DarenCPFail,
        TodayOrdersSucceed,
        ShareActionClick
    }
}

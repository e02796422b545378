public static class IOSUtils
{
    // The IDFA exists on iOS only.
    public static string GetiOSIDFA()
    {
        return "";
    }
}

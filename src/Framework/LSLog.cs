/*
 * Logs text through Debug.Log with its tag in brackets in front, e.g. "[LOG_SDKCALL] hi".
 */
using UnityEngine;

public enum LSLogTag
{
    LogDefault,
    LOG_SDKCALL
}

public static class LSLog
{
    public static void Log(LSLogTag tag, string text)
    {
        Debug.Log("[" + tag + "] " + text);
    }
}

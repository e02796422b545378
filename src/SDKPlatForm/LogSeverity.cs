using System;
using System.Security.Cryptography;
using UnityEngine;
using Random = UnityEngine.Random;


namespace SDKPlatForm
{
    /// <summary>
    /// Values rise with severity from 0 to 6, so a minimum level can be compared as a number.
    /// </summary>
    public enum LogSeverity
    {

        /// Log message
        Log = 0,

        /// Verbose logging
        LogDebug = 1,

        /// Debug logging
        LogInfo = 2,

        /// Warning message
        LogWarning = 3,

        /// Assert condition failed message
        LogAssert = 4,

        /// Error message
        LogError = 5,

        /// Fatal exception occured
        LogException = 6

    }
}

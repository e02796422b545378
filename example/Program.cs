// Plays the engine's part: starts the SDK layer, calls it by name, asks one value, then stops.
using System;
using Framework;
using SDKPlugins;
using UnityEngine;

class Program
{
    static void Main()
    {
        // Stopping destroys the objects, which stops the inspection server.
        Application.quitting += () =>
        {
            Console.WriteLine("Application quitting");
            Engine.Reset();
        };

        new GameObject("SDKStart").AddComponent<SDKStart>();
        // The first frame starts SDKStart, which brings the layer up; the second starts its parts.
        Engine.RunFrame();
        Engine.RunFrame();

        SDKInterface.Instance.SDKCall("PerfSight_Init", new object[] { true, true });
        GFramework.Bridger.Call("GetNetAnalysisPackageName", null);
        Console.WriteLine("NetAnalysis package: " + SDKBridge.strtNetAnalysisPackageName);

        // The sign-in plugin has no exit here, so the layer quits the application.
        SDKInterface.Instance.SDKCall("exit", null);
    }
}

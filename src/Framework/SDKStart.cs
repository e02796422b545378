using SDKPlugins;
using UnityEngine;

namespace Framework
{
    /// <summary>
    /// Brings the SDK layer up when the engine starts this component.
    /// </summary>
    public class SDKStart : MonoBehaviour
    {
        void Start()
        {
            SDKInterface.Instance.Register();
            new SDKMain().Initialization();
        }
    }
}

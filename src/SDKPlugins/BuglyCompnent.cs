/*
 * An empty component that adds no behaviour to its GameObject.
 */
using UnityEngine;

namespace SDKPlugins
{
    class BuglyCompnent : MonoBehaviour
    {
    }
}

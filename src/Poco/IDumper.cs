/*
 * Declares a dumper that returns the root node, the hierarchy as a map (optionally limited to
 * visible nodes) and a port size as a list of floats.
 */
using UnityEngine;
using System.Collections.Generic;

using UnityEngine.SceneManagement;

namespace Poco
{
    internal interface IDumper
    {
        AbstractNode getRoot();
        Dictionary<string, object> dumpHierarchy();
        Dictionary<string, object> dumpHierarchy(bool onlyVisibleNode);
        List<float> getPortSize();
    }
}

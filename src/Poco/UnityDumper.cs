/*
 * Builds the tree that PocoManager sends for Dump. getRoot gives a node with no GameObject, whose
 * children are the active scene's root objects, and AbstractNode.dump walks that node into nested
 * dictionaries. Each node reports name, type and visible. getPortSize gives the screen's width and
 * height as floats.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Poco
{
    /// <summary>
    /// Dumps the active scene: a root whose children are the scene's root GameObjects.
    /// </summary>
    internal class UnityDumper : IDumper
    {
        public AbstractNode getRoot()
        {
            // A null GameObject marks the root, and the root has no parent either.
            return new UnityNode(null, null);
        }

        public Dictionary<string, object> dumpHierarchy()
        {
            // The overload without an argument keeps only visible nodes.
            return dumpHierarchy(true);
        }

        public Dictionary<string, object> dumpHierarchy(bool onlyVisibleNode)
        {
            return getRoot().dump(onlyVisibleNode);
        }

        public List<float> getPortSize()
        {
            return new List<float> { Screen.width, Screen.height };
        }
    }

    /// <summary>
    /// A GameObject of the scene, or the scene's root when it has none.
    /// </summary>
    internal class UnityNode : AbstractNode
    {
        private readonly GameObject m_gameObject;
        private readonly AbstractNode m_parent;

        public UnityNode(GameObject gameObject, AbstractNode parent)
        {
            m_gameObject = gameObject;
            m_parent = parent;
        }

        public override AbstractNode getParent()
        {
            return m_parent;
        }

        public override List<AbstractNode> getChildren()
        {
            List<AbstractNode> children = new List<AbstractNode>();
            // Only the root lists children; a GameObject node returns an empty list, so dump
            // writes no children member for it and the tree is two levels deep.
            if (m_gameObject == null)
            {
                foreach (GameObject go in SceneManager.GetActiveScene().GetRootGameObjects())
                    children.Add(new UnityNode(go, this));
            }
            return children;
        }

        public override List<string> getAttrNames()
        {
            return new List<string> { "name", "type", "visible" };
        }

        public override object getAttr(string attrName)
        {
            switch (attrName)
            {
                case "name":
                    // The root reports name "<Root>" and type "Root"; any other attribute name
                    // gives null.
                    return m_gameObject == null ? "<Root>" : m_gameObject.name;
                case "type":
                    return m_gameObject == null ? "Root" : "GameObject";
                case "visible":
                    // A node's visibility is the object's own activeSelf flag. The root counts as
                    // visible.
                    return m_gameObject == null || m_gameObject.activeSelf;
                default:
                    return null;
            }
        }
    }
}

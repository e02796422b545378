using System.Collections.Generic;

namespace Poco
{
    /// <summary>
    /// A node of the UI tree, with its parent, its children and its attributes.
    /// </summary>
    internal abstract class AbstractNode
    {
        public abstract AbstractNode getParent();
        public abstract List<AbstractNode> getChildren();
        public abstract List<string> getAttrNames();
        public abstract object getAttr(string attrName);

        /// <summary>
        /// {"name", "payload": {attribute: value}, "children": [...]}, children only where there
        /// are some; with onlyVisibleNode, nodes that are not visible are left out.
        /// </summary>
        public Dictionary<string, object> dump(bool onlyVisibleNode)
        {
            Dictionary<string, object> payload = new Dictionary<string, object>();
            foreach (string attrName in getAttrNames())
                payload[attrName] = getAttr(attrName);

            Dictionary<string, object> result = new Dictionary<string, object>();
            result["name"] = getAttr("name");
            result["payload"] = payload;

            List<object> children = new List<object>();
            foreach (AbstractNode child in getChildren())
            {
                if (!onlyVisibleNode || (bool)child.getAttr("visible"))
                    children.Add(child.dump(onlyVisibleNode));
            }
            if (children.Count > 0)
                result["children"] = children;
            return result;
        }
    }
}

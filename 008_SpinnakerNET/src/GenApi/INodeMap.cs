using System.Collections.Generic;

namespace SpinnakerNET.GenApi
{
    /// <summary>
    /// Interface of a node map: a read-only dictionary of nodes by name.
    /// </summary>
    public interface INodeMap : IDictionary<string, INode>
    {
        /// <summary>
        /// Gets the node of the given name as NodeType, or null when the map holds no such node.
        /// </summary>
        NodeType GetNode<NodeType>(string name) where NodeType : INode;
    }
}

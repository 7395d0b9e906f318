/*
 * Builds and tears down the managed view of a native node map. The constructor walks the native
 * nodes by index, wraps each one in the managed class that matches its principal interface kind
 * and stores it by name. Port nodes are also kept in a separate port dictionary. __finalize
 * disposes every node and port before clearing the native handle.
 */
using System;
using System.Collections.Generic;
using Spinnaker.GenApi;

namespace SpinnakerNET.GenApi
{
    public partial class NodeMap
    {
        /// <summary>
        /// Wraps a native node map: one managed node per native node, of its kind's class, and a
        /// port wrapper per port node.
        /// </summary>
        internal unsafe NodeMap(Spinnaker.GenApi.INodeMap* map)
        {
            nodeMapHandle = map;
            nodeDict = new Dictionary<string, INode>();
            portDict = new Dictionary<string, Port>();
            // Indices 0 to count-1 are visited; a map with zero nodes leaves both dictionaries
            // empty.
            int count = NativeError.GenApi(() => map->GetNumNodes());
            for (int i = 0; i < count; i++)
            {
                Spinnaker.GenApi.INode* native = map->GetNodeByIndex(i);
                IntPtr handle = new IntPtr(native);
                NodeKind kind = native->GetPrincipalInterfaceType();
                // Dictionary.Add throws ArgumentException on a repeated name, so two native nodes
                // sharing a name abort construction.
                nodeDict.Add(native->GetName(), CreateNode(kind, handle));
                // A port node is stored twice under the same name: as a PortNode in nodeDict and
                // as a Port in portDict.
                if (kind == NodeKind.Port)
                {
                    portDict.Add(native->GetName(), Port.FromHandle(handle));
                }
            }
        }

        private Node CreateNode(NodeKind kind, IntPtr handle)
        {
            switch (kind)
            {
                case NodeKind.Integer: return new Integer(this, handle);
                case NodeKind.IntReg: return new IntReg(this, handle);
                case NodeKind.Float: return new Float(this, handle);
                case NodeKind.FloatReg: return new FloatReg(this, handle);
                case NodeKind.Enumeration: return new Enumeration(this, handle);
                case NodeKind.EnumEntry: return new EnumEntry(this, handle);
                case NodeKind.Boolean: return new BoolNode(this, handle);
                case NodeKind.Command: return new Command(this, handle);
                case NodeKind.String: return new StringNode(this, handle);
                case NodeKind.StringReg: return new StringReg(this, handle);
                case NodeKind.Register: return new Register(this, handle);
                case NodeKind.Category: return new Category(this, handle);
                // Any kind without its own case, Port included, ends up here as a PortNode.
                default: return new PortNode(this, handle);
            }
        }

        /// <summary>
        /// Throws once the map has been disposed.
        /// </summary>
        protected void CheckStatus()
        {
            if (Disposed)
            {
                throw new InvalidOperationException("Node map has been disposed");
            }
        }

        bool ICollection<KeyValuePair<string, INode>>.Contains(KeyValuePair<string, INode> item)
        {
            // Matches key and node together, using the dictionary's own collection implementation.
            return ((ICollection<KeyValuePair<string, INode>>)nodeDict).Contains(item);
        }

        void ICollection<KeyValuePair<string, INode>>.CopyTo(KeyValuePair<string, INode>[] target, int arrayIndex)
        {
            ((ICollection<KeyValuePair<string, INode>>)nodeDict).CopyTo(target, arrayIndex);
        }

        /// <summary>
        /// Disposes the map's nodes and ports and marks the map disposed.
        /// </summary>
        private unsafe void __finalize()
        {
            // Repeated calls return here, so nodes and ports are disposed only once.
            if (Disposed)
            {
                return;
            }
            // Nodes are disposed before ports, and the map handle is cleared only after both loops
            // finish.
            foreach (INode node in nodeDict.Values)
            {
                ((Node)node).Dispose();
            }
            foreach (Port port in portDict.Values)
            {
                port.Dispose();
            }
            nodeMapHandle = null;
            Disposed = true;
        }
    }
}

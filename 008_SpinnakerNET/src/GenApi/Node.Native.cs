using System;
using SpinnakerNET.GenApi.Helper;

namespace SpinnakerNET.GenApi
{
    public partial class Node
    {
        /// <summary>
        /// Wraps the native node behind handle, of any kind, as a node of map.
        /// </summary>
        internal unsafe Node(NodeMap map, IntPtr handle)
        {
            if (handle == IntPtr.Zero)
            {
                throw new InvalidCastException("Given handle is not a valid INode object.");
            }
            nodeMap = map;
            nodeHandle = (Spinnaker.GenApi.INode*)handle.ToPointer();
            NativeError.GenApi(() => { updateHelper = NodeUpdatedHelper.Attach(this, nodeHandle); });
        }

        /// <summary>
        /// Checks that the native node behind handle is of one of the given kinds.
        /// </summary>
        internal static unsafe IntPtr Cast(IntPtr handle, params Spinnaker.GenApi.NodeKind[] kinds)
        {
            NativeError.GenApi(() => { ((Spinnaker.GenApi.INode*)handle.ToPointer())->CastTo(kinds); });
            return handle;
        }

        /// <summary>
        /// The node's display name.
        /// </summary>
        public virtual unsafe string DisplayName
        {
            get
            {
                CheckStatus();
                return NativeError.GenApi(() => nodeHandle->GetDisplayName());
            }
        }

        /// <summary>
        /// Sets the node's value from its string form.
        /// </summary>
        public virtual unsafe void FromString(string value)
        {
            CheckStatus();
            NativeError.GenApi(() => nodeHandle->FromString(value));
        }

        /// <summary>
        /// The node's value in its string form.
        /// </summary>
        public override unsafe string ToString()
        {
            CheckStatus();
            return NativeError.GenApi(() => nodeHandle->ToString());
        }

        /// <summary>
        /// Raised each time the node's value is written.
        /// </summary>
        public event NodeEventHandler Updated
        {
            add { updatedEvent += value; }
            remove { updatedEvent -= value; }
        }

        /// <summary>
        /// Detaches the native update helper, clears the handles and marks the node disposed.
        /// </summary>
        private unsafe void __finalize()
        {
            NodeUpdatedHelper.Detach(updateHelper);
            updateHelper = null;
            nodeHandle = null;
            selectorHandle = null;
            Disposed = true;
        }
    }
}

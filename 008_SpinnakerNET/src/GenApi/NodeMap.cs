using System;
using System.Collections.Generic;
using System.Linq;
using SpinnakerNET.GenApi.Helper;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;

namespace SpinnakerNET.GenApi
{
    //
    // Summary:
    //     A NodeMap accesses a GenICam NodeMap.
    //
    // Remarks:
    //     The NodeMap is a read-only collection of nodes keyed by name. Members that would
    //     modify it throw NotSupportedException.
    public partial class NodeMap : NodeEnumerableFactory, INodeMap, IDeviceInfo, IDisposable
    {
        //
        // Summary:
        //     Pointer to the underlying native node map interface.
        private unsafe Spinnaker.GenApi.INodeMap* nodeMapHandle;

        //
        // Summary:
        //     Pointer to the underlying native device info interface.
        private unsafe Spinnaker.GenApi.IDeviceInfo* deviceInfo;

        //
        // Summary:
        //     Pointer to the underlying native node map.
        private unsafe Spinnaker.GenApi.NodeMap* nodeMapPtr;

        //
        // Summary:
        //     Whether this object has been disposed
        private bool disposed;

        //
        // Summary:
        //     Managed nodes by name.
        private Dictionary<string, INode> nodeDict;

        //
        // Summary:
        //     Managed ports by name.
        private Dictionary<string, Port> portDict;

        //
        // Summary:
        //     Class destructor
        //
        // Remarks:
        //     Runs the cleanup of the unmanaged resources.
        private void __dtor()
        {
            __finalize();
        }


        //
        // Summary:
        //     Whether this node map has been disposed
        //
        //
        // Value:
        //     true when this node map has been disposed.
        public bool Disposed
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                return disposed;
            }
            [param: MarshalAs(UnmanagedType.U1)]
            protected set
            {
                disposed = value;
            }
        }

        //
        // Summary:
        //     Gets the handle to the underlying node map object. This handle is not reference counted.
        //
        //
        // Value:
        //     An IntPtr to the underlying GenApi node map.
        public unsafe IntPtr Handle
        {
            get
            {
                // Not guarded by CheckStatus, unlike most members, so it can be read after
                // disposal.
                return new IntPtr(nodeMapHandle);
            }
        }

        //
        // Summary:
        //     Implements a general purpose node retrieval function.
        //
        //
        // Returns:
        //     NodeType.
        public virtual NodeType GetNode<NodeType>(string name) where NodeType : INode
        {
            // sanity check
            CheckStatus();
            // Goes through the indexer, so an unknown name gives null. A node of the wrong type
            // throws InvalidCastException.
            return (NodeType)(object)this[name];
        }

        //
        // Summary:
        //     Gets the node with the given name.
        //
        // Returns:
        //     The requested INode
        //
        // Exceptions:
        //   T:System.NotSupportedException:
        //     When setting; the node map is read-only.
        public INode this[string key]
        {
            get
            {
                INode node;
                // The bool result is ignored. A missing key returns null instead of throwing
                // KeyNotFoundException.
                TryGetValue(key, out node);
                return node;
            }
            set
            {
                // Any assignment throws; the map is read-only.
                throw new NotSupportedException("Dictionary is read-only.");
            }
        }

        //
        // Summary:
        //     Gets a collection containing the keys in the node map.
        //
        //
        // Value:
        //     An System.Collections.Generic.ICollection.System.Collections.Generic.string
        //     object representing an ICollection of keys in a dictionary.
        public ICollection<string> Keys
        {
            get
            {
                // sanity check
                CheckStatus();
                // Returns the live key collection, not a copy; it follows the internal dictionary.
                return nodeDict.Keys;
            }
        }

        //
        // Summary:
        //     Gets a collection containing the values in the node map.
        //
        //
        // Value:
        //     An ICollection of the nodes in the node map.
        public ICollection<INode> Values
        {
            get
            {
                // sanity check
                CheckStatus();
                // Returns the live value collection, not a copy; it follows the internal
                // dictionary.
                return nodeDict.Values;
            }
        }

        //
        // Summary:
        //     Not supported by the underlying dictionary
        //
        // Remarks:
        //     All calls to this will throw NotSupportedException. NodeMaps are read-only collections.
        public void Add(KeyValuePair<string, INode> item)
        {
            throw new NotSupportedException("Collection is read-only.");
        }

        //
        // Summary:
        //     Not supported by the underlying dictionary
        //
        // Remarks:
        //     All calls to this will throw NotSupportedException. NodeMaps are read-only collections.
        public void Add(string key, INode value)
        {
            throw new NotSupportedException("Dictionary is read-only.");
        }

        //
        // Summary:
        //     Determines whether the NodeMap dictionary contains the given key.
        //
        // Parameters:
        //   key:
        //     The key to validate.
        //
        // Returns:
        //     true if the dictionary contains an element with the given key; otherwise, false.
        [return: MarshalAs(UnmanagedType.U1)]
        public bool ContainsKey(string key)
        {
            CheckStatus();
            // Looks only in the managed dictionary. A name that is not held there reports false.
            return nodeDict.ContainsKey(key);
        }

        //
        // Summary:
        //     Not supported by the underlying dictionary
        //
        // Remarks:
        //     All calls to this will throw NotSupportedException. NodeMaps are read-only collections.
        [return: MarshalAs(UnmanagedType.U1)]
        public bool Remove(KeyValuePair<string, INode> item)
        {
            throw new NotSupportedException("Collection is read-only.");
        }

        //
        // Summary:
        //     Not supported by the underlying dictionary
        //
        // Remarks:
        //     All calls to this will throw NotSupportedException. NodeMaps are read-only collections.
        [return: MarshalAs(UnmanagedType.U1)]
        public bool Remove(string key)
        {
            throw new NotSupportedException("Dictionary is read-only.");
        }

        //
        // Summary:
        //     Gets the value associated with the specified key
        //
        // Parameters:
        //   key:
        //     The key whose value to get.
        //
        //   value:
        //     When this method returns, the value associated with the specified key, if the
        //     key is found; otherwise, the default value for the type of the value parameter.
        //     This parameter is passed uninitialized.
        //
        // Returns:
        //     true if the node map contains an element with the specified key; otherwise, false.
        [return: MarshalAs(UnmanagedType.U1)]
        public virtual bool TryGetValue(string key, out INode value)
        {
            CheckStatus();
            // CheckStatus runs first, so a lookup on a disposed map throws and does not report
            // false.
            return nodeDict.TryGetValue(key, out value);
        }

        //
        // Summary:
        //     Gets the number of nodes contained in the node map.
        //
        //
        // Value:
        //     The number of nodes contained in the node map.
        public int Count
        {
            get
            {
                CheckStatus();
                return nodeDict.Count;
            }
        }

        //
        // Summary:
        //     Gets a value that indicates whether the GenICam NodeMap is read-only.
        //
        //
        // Value:
        //     Always true.
        public bool IsReadOnly
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                // Always true, matching the mutators, which all throw.
                return true;
            }
        }

        //
        // Summary:
        //     Not supported by the underlying dictionary
        //
        // Remarks:
        //     All calls to this will throw NotSupportedException. NodeMaps are read-only collections.
        public void Clear()
        {
            throw new NotSupportedException("Collection is read-only.");
        }

        //
        // Summary:
        //     Determines whether the node map contains a specific key-value pair.
        //
        // Parameters:
        //   item:
        //     The key-value pair to look-up.
        //
        // Returns:
        //     true if item is found in the node map; otherwise, false.
        [return: MarshalAs(UnmanagedType.U1)]
        public bool Contains(KeyValuePair<string, INode> item)
        {
            CheckStatus();
            // The cast calls the explicit ICollection implementation, not this method.
            return ((ICollection<KeyValuePair<string, INode>>)this).Contains(item);
        }

        //
        // Summary:
        //     Copies the elements of the node map to an System.Array, starting at a particular
        //     System.Array index.
        //
        //
        // Parameters:
        //   target:
        //     The one-dimensional System.Array that is the destination of the elements copied.
        //     The System.Array must have zero-based indexing.
        //
        //   arrayIndex:
        //     The zero-based index in target at which copying begins.
        public void CopyTo(KeyValuePair<string, INode>[] target, int arrayIndex)
        {
            // Forwards to the explicit ICollection implementation, which performs the copy.
            CheckStatus();
            ((ICollection<KeyValuePair<string, INode>>)this).CopyTo(target, arrayIndex);
        }

        //
        // Summary:
        //     Returns an enumerator over the nodes of this node map.
        //
        // Returns:
        //     An IEnumerator{KeyValuePair{string, INode}} associated with a NodeMap
        protected override IEnumerator<KeyValuePair<string, INode>> DoGetEnumerator()
        {
            // sanity check
            CheckStatus();
            // The enumerator reads the live dictionary; disposing the map during enumeration is
            // not detected.
            return nodeDict.GetEnumerator();
        }

        //
        // Summary:
        //     Unmanaged code that releases the underlying GenApi COM object. Dispose method
        //     is overrided in order to handle native and managed resources.
        //
        // Parameters:
        //   disposing:
        //     Whether class is being Dispose()'d
        [HandleProcessCorruptedStateExceptions]
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            // Both branches end in __finalize; the nodes from this map then fail CheckStatus.
            if (disposing)
            {
                // don't access other managed objects inside destructor,
                // they already might have been garbage collected
                // release managed resources here (managed finalizer, public Dispose())

                __dtor();
            }
            else
            {
                // release unmanaged resources here (unmanaged finalizer)

                __finalize();
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}

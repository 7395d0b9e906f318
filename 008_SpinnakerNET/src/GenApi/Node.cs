using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using SpinnakerNET.GenApi.Helper;

namespace SpinnakerNET.GenApi
{
    //
    // Summary:
    //     Node base class
    //
    //
    // Remarks:
    //     Nodes are the fundamental element of the GenICam object model. They provide a
    //     generic interface to control the device's configuration. Depending on the node
    //     type, the device's configuration can be influenced in many ways. For example,
    //     nodes control the image format the camera uses for image acquisition, contrast
    //     enhancements, or the size and location of the region of interest in the camera's
    //     field of view.
    //
    //     A node is linked to an element that has a meaning in the camera's context, such
    //     as a camera feature, a parameter, or a register. The actual link to the camera
    //     element is made via the camera description file (.xml), the nodes contained in
    //     the .xml file and the nodes' properties.
    public partial class Node : INode, IDisposable
    {
        /// <summary>
        /// These three flags are only stored here. Setting them has an effect only where other node
        /// code reads them.
        /// </summary>
        private bool verifyWrite;

        private bool verifyRead;

        private bool ignoreCache;

        //
        // Summary:
        //     The NodeMap this NODE was created by
        //
        // Remarks:
        //     This is a parent node map that is passed into the constructor
        private NodeMap nodeMap;

        /// <summary>
        /// Raw native node pointer. Handle hands it out without a reference count, so the native
        /// object must outlive every copy of that IntPtr.
        /// </summary>
        private unsafe Spinnaker.GenApi.INode* nodeHandle;

        private unsafe Spinnaker.GenApi.ISelector* selectorHandle;

        //
        // Summary:
        //     Whether this object has been disposed
        private bool disposed;

        /// <summary>
        /// Single delegate for Updated subscribers. raise_Updated checks it for null, so raising
        /// with no subscribers does nothing.
        /// </summary>
        private NodeEventHandler updatedEvent;

        /// <summary>
        /// Native helper that forwards native update notifications to this managed node. It is
        /// released through __finalize.
        /// </summary>
        private unsafe SpinnakerNET.GenApi.Helper.NodeUpdatedHelper* updateHelper;

        //
        // Summary:
        //     Destructor: runs the cleanup of the unmanaged resources.
        private void __dtor()
        {
            // Managed and finalizer paths share the same native cleanup, so a change to __finalize
            // affects both.
            __finalize();
        }

        //
        // Summary:
        //     The NodeMap this NODE was created by
        //
        // Remarks:
        //     This is a parent node map that is passed into the constructor
        [Browsable(false)]
        public virtual NodeMap NodeMap
        {
            get
            {
                // sanity check
                CheckStatus();
                // The check runs before the return, so a node whose map has been disposed throws
                // instead of handing back a dead map.
                return nodeMap;
            }
            //
            // Summary:
            //     Sets the node's node map.
            protected set
            {
                nodeMap = value;
            }
        }

        //
        // Summary:
        //     Gets or sets whether the member function should immediately verify that the
        //     last write access succeeded.
        //
        // Remarks:
        //     When set to true, this will validate that a write was successful.
        public virtual bool VerifyWrite
        {
            // The U1 marshalling keeps the bool at one byte, matching a native bool across the
            // interop boundary.
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                return verifyWrite;
            }
            [param: MarshalAs(UnmanagedType.U1)]
            set
            {
                verifyWrite = value;
            }
        }

        //
        // Summary:
        //     Gets or sets whether the member function should immediately a verify that the
        //     last read access succeeded.
        //
        // Remarks:
        //     When set to true, this will validate that a read was successful.
        public virtual bool VerifyRead
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                return verifyRead;
            }
            [param: MarshalAs(UnmanagedType.U1)]
            set
            {
                verifyRead = value;
            }
        }

        //
        // Summary:
        //     Gets or sets whether the member function should control the caching mechanism
        //     of a node by ignoring the cached.
        //
        // Remarks:
        //     When set to true, the cache is bypassed and a direct access to the camera takes
        //     place.
        public virtual bool IgnoreCache
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                return ignoreCache;
            }
            [param: MarshalAs(UnmanagedType.U1)]
            set
            {
                ignoreCache = value;
            }
        }

        //
        // Summary:
        //     Raise the updated event
        //
        // Parameters:
        //   node:
        //     The node that has been updated.
        public virtual void raise_Updated(INode node)
        {
            // The null check covers the case of no subscribers. The delegate is read twice, so an
            // unsubscribe from another thread between the check and the call is not guarded
            // against.
            if (updatedEvent != null)
            {
                updatedEvent(node);
            }
        }

        //
        // Summary:
        //     Whether this NODE has been disposed
        //
        //
        // Value:
        //     true when this NODE has been disposed; otherwise, false.
        [Browsable(false)]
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
        //     Gets the handle to the underlying NODE object. This handle is not reference counted.
        //
        //
        // Value:
        //     An IntPtr to the underlying GenApi NODE.
        [Browsable(false)]
        public virtual unsafe IntPtr Handle { get
            {
                // sanity check
                CheckStatus();

                // Returns the address as is, with no copy or AddRef. Callers must not use it after
                // Dispose.
                return new IntPtr(nodeHandle);
            }
        }

        /// <summary>
        /// A node is usable only while both it and its parent map are alive. Disposing the map
        /// makes every node from it throw, even when the node itself is not disposed.
        /// </summary>
        protected void CheckStatus()
        {
            // sanity check
            if (Disposed || (nodeMap == null || nodeMap.Disposed))
            {
                // The same message is used whether the node or its map was disposed.
                throw new InvalidOperationException("Node has been disposed");
            }
        }

        //
        // Summary:
        //     Unmanaged code that releases the underlying GenApi COM object.. Dispose method
        //     is overrided in order to handle native and managed resources.
        //
        // Parameters:
        //   disposing:
        //     Whether class is being Dispose()'d
        [HandleProcessCorruptedStateExceptions]
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            // Both branches end in __finalize. The split only records whether managed members may
            // still be touched.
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

        /// <summary>
        /// Dispose pattern: clean up now, then remove this object from the finalizer queue so
        /// native cleanup does not run a second time.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}

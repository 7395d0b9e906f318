/*
 * Defines the managed base for native-backed event handlers and two derived handlers, one for
 * device events and one for image events. The base only holds the native EventHandler pointer.
 * Subclasses override OnDeviceEvent or OnImageEvent, which do nothing by default. Both handlers
 * implement IDisposable, and in each of them Dispose_Safe just forwards to Dispose_Unsafe.
 */
using System;
using Spinnaker;
using SpinnakerNET;
using System.Runtime.InteropServices;
using System.Runtime.ExceptionServices;
using Microsoft.Win32.SafeHandles;

namespace SpinnakerNET
{
    public abstract class ManagedEventHandler
    {
        internal unsafe Spinnaker.EventHandler* m_pNativeEvent;

        public ManagedEventHandler()
            : base()
        {
        }
    }

    [System.Obsolete("Use Node::Updated() event instead.")]
    public abstract partial class ManagedDeviceEventHandler : ManagedEventHandler, IDisposable
    {
        private void Dispose_Safe()
        {
            // Because of this forwarding, cleanup reaches Dispose_Unsafe whether the disposing
            // flag is true or false.
            Dispose_Unsafe();
        }

        /// <summary>
        /// Does nothing unless a subclass overrides it.
        /// </summary>
        protected virtual void OnDeviceEvent(string message)
        {
        }

        [HandleProcessCorruptedStateExceptions]
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            if (disposing)
            {
                Dispose_Safe();
            }
            else
            {
                Dispose_Unsafe();
            }
        }

        public void Dispose()
        {
            Dispose(true);
            System.GC.SuppressFinalize(this);
        }
    }

    public abstract partial class ManagedImageEventHandler : ManagedEventHandler, IDisposable
    {
        private void Dispose_Safe()
        {
            Dispose_Unsafe();
        }

        /// <summary>
        /// Does nothing unless a subclass overrides it; it receives the image as a ManagedImage.
        /// </summary>
        protected virtual void OnImageEvent(ManagedImage image)
        {
        }

        [HandleProcessCorruptedStateExceptions]
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            if (disposing)
            {
                Dispose_Safe();
            }
            else
            {
                Dispose_Unsafe();
            }
        }

        public void Dispose()
        {
            Dispose(true);
            System.GC.SuppressFinalize(this);
        }
    }
}

/*
 * Wraps a native image pointer as a managed image whose pixel bytes, GDI+ Bitmap and WPF bitmaps
 * are read through properties. ManagedData copies the native buffer once and caches it, bitmap
 * runs UpdateBitmap on every read, and the WPF properties only cast stored fields. Assignment and
 * the non-disposing path of Dispose(bool) both go through Dispose_Unsafe.
 */
using System;
using Spinnaker;
using System.Runtime.InteropServices;
using System.Runtime.ExceptionServices;
using System.Drawing;
using System.Windows.Media.Imaging;
using System.Windows;
namespace SpinnakerNET
{
    public partial class ManagedImage : IManagedImage
    {
        private unsafe ImagePtr* m_pNativeImagePtr;
        private Bitmap m_bitmap;
        private byte[] m_data;
        private object m_bitmapsource;
        private object m_writeablebitmap;
        public ManagedImage op_Assign(ManagedImage other)
        {
            // Self-assignment returns at once; otherwise Dispose_Unsafe would run on the very
            // object that DeepCopy then reads from.
            if (this == other)
                return this;

            Dispose_Unsafe();

            DeepCopy(other);

            return this;
        }

        public virtual byte[] ManagedData
        {
            get
            {
                // The copy happens only on the first read, and later reads return the same array,
                // so it does not follow changes made to the native buffer afterwards.
                if (m_data == null) { 
                    m_data = new byte[ImageSize];
                    // Copy the bytes from the unmanaged memory
                    Marshal.Copy(DataPtr, m_data, 0, (Int32)ImageSize);
                }
                return m_data;
            }
        }

  
        public virtual Bitmap bitmap
        {
            get
            {
                UpdateBitmap();
                return m_bitmap;
            }
        }

        public virtual BitmapSource bitmapsource
        {
            get
            {
                return (BitmapSource)m_bitmapsource;
            }
        }

        public virtual WriteableBitmap writeableBitmap
        {
            get
            {
                return (WriteableBitmap)m_writeablebitmap;
            }
        }

        internal unsafe ImagePtr* GetNativeImagePointer()
        {
            return m_pNativeImagePtr;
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
            // Dispose(true) has already done the cleanup, so this keeps the runtime from also
            // running this object's finalizer, if it has one.
            System.GC.SuppressFinalize(this);
        }
    }
}

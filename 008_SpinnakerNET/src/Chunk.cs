/*
 * Wraps native inference bounding-box data and chunk data in disposable managed classes whose
 * properties read straight through a stored native pointer. Only ManagedInferenceBoundingBoxResult
 * builds its own native object, from a pointer passed to its internal constructor. It and
 * ManagedInferenceBoundingBox hand their pointers to Module1 release calls on Dispose and then
 * null them, while ManagedChunkData only holds a pointer. No class here declares a finalizer, so
 * native memory goes back only when Dispose is called, and properties must not be read after that.
 */
using System;

namespace SpinnakerNET
{
    public class ManagedInferenceBoundingBox: IDisposable
    {
        unsafe Spinnaker.InferenceBoundingBox* m_nativeBoundingBox;

        #region unsafe
        private unsafe void ReleaseOnDispose()
        {
            // The null check, together with nulling the field afterwards, makes a second Dispose
            // do nothing.
            if (m_nativeBoundingBox != null)
            {
                Module1.delete(m_nativeBoundingBox, 36UL);
                m_nativeBoundingBox = null;
            }
        }
        #endregion unsafe


        /// <summary>
        /// bounding box or class confidence result box type
        /// </summary>
        public unsafe InferenceBoundingBoxType BoxType
        {
            get
            {
                // The native value is cast by number, so InferenceBoundingBoxType members must
                // keep the native numeric values.
                return (InferenceBoundingBoxType)m_nativeBoundingBox->boxType;
            }
        }


        #region DisposableMembers
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                ReleaseOnDispose();
            }
        }
        public void Dispose()
        {
            Dispose(true);
            System.GC.SuppressFinalize(this);
        }
        #endregion DisposableMembers
    }

    public class ManagedInferenceBoundingBoxResult: IDisposable
    {
        private unsafe Spinnaker.InferenceBoundingBoxResult* m_nativeResult;

        #region unsafe
        private unsafe void ReleaseOnDispose()
        {
            Spinnaker.InferenceBoundingBoxResult* p;

            p = m_nativeResult;

            if (p != null)
            {
                // Module1.amj runs on the native object before Module1.delete receives the same
                // 8-byte size that the constructor allocated.
                Module1.amj(p);
                Module1.delete(p, 8UL);
                m_nativeResult = null;
            }
        }
        #endregion unsafe


        #region unsafe
        internal unsafe ManagedInferenceBoundingBoxResult(Spinnaker.InferenceBoundingBoxResult* nativeResult)
        {
            // Module1.@new returns an 8-byte block, Module1.amk initialises it from nativeResult,
            // and the pointer that amk returns is what gets stored.
            Spinnaker.InferenceBoundingBoxResult* p = (Spinnaker.InferenceBoundingBoxResult*)Module1.@new(8UL);

            try
            {
                // If the allocation returned null, the wrapper stores null, so later property
                // reads have no object behind them.
                if (p != null)
                {
                    m_nativeResult = Module1.amk(p, nativeResult);
                }
                else
                {
                    m_nativeResult = null;
                }
            }
            catch
            {
                // If amk throws, the fresh block goes back to Module1.delete before the exception
                // is rethrown unchanged.
                Module1.delete(p, 8UL);

                throw;
            }
        }
        #endregion unsafe

        /// <summary>
        /// inference result version
        /// </summary>
        public unsafe SByte Version
        {
            get
            {
                return m_nativeResult->GetVersion();
            }
        }

        /// <summary>
        /// number of bounding boxes in array
        /// </summary>
        public unsafe Int16 BoxCount
        {
            get
            {
                return m_nativeResult->GetBoxCount();
            }
        }

        /// <summary>
        /// size of bounding box in bytes that allows for correct parsing of bounding box and confidence results
        /// </summary>
        public unsafe SByte BoxSize
        {
            get
            {
                return m_nativeResult->GetBoxSize();
            }
        }


        #region DisposableMembers
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                ReleaseOnDispose();
            }
        }
        public void Dispose()
        {
            Dispose(true);
            System.GC.SuppressFinalize(this);
        }
        #endregion DisposableMembers
    }

    public class ManagedChunkData: IDisposable
    {
        private unsafe Spinnaker.ChunkData* m_NativeChunkData;

        private void ReleaseOnDispose()
        {
        }

        internal unsafe ManagedChunkData(Spinnaker.ChunkData* nativeChunkData)
        {
            // Only the pointer is stored. Dispose leaves both the pointer and the chunk data it
            // points to untouched, so the caller keeps ownership.
            m_NativeChunkData = nativeChunkData;
        }

        #region DisposableMembers
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                ReleaseOnDispose();
            }
        }
        public void Dispose()
        {
            Dispose(true);
            System.GC.SuppressFinalize(this);
        }
        #endregion DisposableMembers
    }
}

/*
 * Gives internal code a concrete Port to build around a raw port handle. It adds no fields and its
 * two release methods are empty. Each dispose path therefore only passes its flag to Port.Dispose,
 * which a finally block guarantees is reached.
 */
using System;

namespace SpinnakerNET.GenApi.Helper
{
    /// <summary> 
    /// Wrapper class used for instantiating Port class when port handle is passed.
    /// </summary>
    /// <remarks>
    /// Allows for instantiation of Port class. 
    /// </remarks>
    internal partial class PortWrapper : Port
    {
        /// <summary>
        /// The handle goes straight to the Port constructor; nothing is checked here, including
        /// IntPtr.Zero.
        /// </summary>
        public PortWrapper(IntPtr handle) : base(handle)
        {
        }

        #region unsafe
        private void ReleaseOnDispose()
        {
        }
        #endregion unsafe

        #region unsafe
        private void ReleaseOnFinalize()
        {
        }
        #endregion unsafe

        #region DisposableMembers
        [System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                try
                {
                    this.ReleaseOnDispose();
                }
                finally
                {
                    base.Dispose(true);
                }
            }
            else
            {
                try
                {
                    this.ReleaseOnFinalize();
                }
                finally
                {
                    base.Dispose(false);
                }
            }
        }
        #endregion DisposableMembers
    }
}

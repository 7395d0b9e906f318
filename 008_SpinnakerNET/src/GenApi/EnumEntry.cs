namespace SpinnakerNET.GenApi
{
    /// <summary>
    /// Class for accessing Spinnaker enumeration entry nodes.
    /// </summary>
    public partial class EnumEntry: Node, IEnumEntry
    {
        /// <summary>
        /// Never freed here; the release methods only drop the reference.
        /// </summary>
        private unsafe Spinnaker.GenApi.IEnumEntry* enumEntryHandle;

        #region unsafe
        private unsafe void ReleaseOnFinalize()
        {
            enumEntryHandle = null;
            Disposed = true;
        }
        #endregion unsafe


        #region unsafe
        private unsafe void ReleaseOnDispose()
        {
            enumEntryHandle = null;
            Disposed = true;
        }
        #endregion unsafe


        /// <summary>
        /// Retrieves the symbolic (string) value of an enum entry.
        /// </summary>
        /// <param name="obj">EnumEntry object to use.</param>
        /// <returns>The string value of the node.</returns>
        public static implicit operator string(EnumEntry obj)
        {
            // Uses the entry's symbolic name, not its display name.
            return obj.Symbolic;
        }

        /// <summary>
        /// Retrieves the int value of an enum entry.
        /// </summary>
        /// <param name="obj">EnumEntry object to use.</param>
        /// <returns>The int value of the node.</returns>
        public static implicit operator long(EnumEntry obj)
        {
            // The integer the device uses for this entry, for example the value that long
            // conversion of an Enumeration compares with.
            return obj.Value;
        }

        #region DisposableMembers
        /// <summary>
        /// Releases resources held by the node.
        /// </summary>
        /// <param name="disposing">True if called explicitly (e.g. via Dispose()).</param>
        [System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
        protected override void Dispose(bool disposing)
        {
            // Both branches clear the handle first; finally keeps the base release unconditional.
            if (disposing)
            {
                try
                {
                    ReleaseOnDispose();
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
                    ReleaseOnFinalize();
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

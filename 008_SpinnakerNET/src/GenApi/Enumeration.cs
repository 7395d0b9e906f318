using System;

namespace SpinnakerNET.GenApi
{
    /// <summary>
    /// Class for accessing Spinnaker enumeration nodes.
    /// </summary>
    public partial class Enumeration: Node, IEnum
    {
        /// <summary>
        /// Only cleared, never freed, by this wrapper.
        /// </summary>
        private unsafe Spinnaker.GenApi.IEnumeration* enumHandle;

        #region unsafe
        private unsafe void ReleaseOnFinalize()
        {
            enumHandle = null;
            Disposed = true;
        }
        #endregion unsafe


        #region unsafe
        private unsafe void ReleaseOnDispose()
        {
            enumHandle = null;
            Disposed = true;
        }
        #endregion unsafe


        /// <summary>
        /// Sets the nodes current value using a string.
        /// </summary>
        /// <param name="value">Value to set given by symbolic value (string).</param>
        public virtual void FromString(string value)
        {
        	// Builds a string-only EnumValue; Value's setter has to resolve the name to an entry.
        	Value = new EnumValue(value);
        }

        /// <summary>
        /// Returns a string representation of an enumeration node.
        /// </summary>
        /// <returns>Returns a string representation of current value (symbolic).</returns>
        public override string ToString()
        {
            // Whether String can be read depends on what the Value getter fills in; if it leaves
            // the string unset this throws rather than returning null.
            return Value.String;
        }

        /// <summary>
        /// Retrieves the node string value.
        /// </summary>
        /// <param name="obj">Enumeration object to use.</param>
        /// <returns>Enumeration string value.</returns>
        public static implicit operator string(Enumeration obj)
        {
			return obj.Value.String;
        }

        /// <summary>
        /// Retrieves the node int value.
        /// </summary>
        /// <param name="obj">Enumeration object to use.</param>
        /// <returns>Enumeration int value.</returns>
        public static implicit operator long(Enumeration obj)
        {
			// Throws InvalidOperationException if the EnumValue returned by Value has no integer
			// part.
			return obj.Value.Int;
        }

        /// <summary>
        /// Sets the node integer value.
        /// </summary>
        /// <param name="value">New value.</param>
        /// <returns>The set Enumeration node.</returns>
        public Enumeration op_Assign(long value)
        {
            // Integer-only value; the symbolic name is left unset.
            Value = new EnumValue(value);
            return this;
        }

        /// <summary>
        /// Sets the value of a node using a String.
        /// </summary>
        /// <param name="value">String value to check.</param>
        /// <returns>Returns a pointer to this node.</returns>
        public Enumeration op_Assign(string value)
        {
            Value = new EnumValue(value);
            return this;
        }

        #region DisposableMembers
        /// <summary>
        /// Releases resources held by the node.
        /// </summary>
        /// <param name="disposing">True if called explicitly (e.g. via Dispose()).</param>
        [System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
        protected override void Dispose(bool disposing)
        {
            // The handle is cleared before base.Dispose; finally makes sure the base release runs.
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

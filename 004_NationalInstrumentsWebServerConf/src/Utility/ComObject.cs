using System;
using System.ComponentModel.DataAnnotations;
using System.Diagnostics;
using System.Linq;
using System.Net.Http;
using System.Runtime.InteropServices;
using System.Security.Cryptography;

namespace NationalInstruments.Web.ServerConfiguration.Utility
{
    /// <summary>
    /// An RAII-style wrapper around manually managed COM pointers.
    /// </summary>
    /// <typeparam name="T">The COM base interface being managed. Generally, this should always be an IUnknown derivative.</typeparam>
    public sealed class ComObject<T> : IDisposable
        where T : class
    {
        /// <summary>
        /// The underlying managed COM object pointer.
        /// </summary>
        private readonly T _obj;

        /// <summary>
        /// Stores whether or not the underlying object has been disposed.
        /// </summary>
        private bool _disposed;

        /// <summary>
        /// Wraps a COM object pointer in its managed wrapper type.
        /// </summary>
        /// <param name="obj">A managed pointer to the COM object instance.</param>
        private ComObject(T obj)
        {
            // The wrapper takes ownership of this reference, and Dispose releases it exactly once.
            _obj = obj;
        }

        /// <summary>
        /// Creates a new COM object from a CLSID, and wraps it in a ComObject instance.
        /// </summary>
        /// <param name="classId">The CLSID of the COM object to instantiate.</param>
        /// <returns>A ComObject that wraps the COM object.</returns>
        public static ComObject<T> CreateInstance(Guid classId)
        {
            // Look up and instantiate the COM object.
            object comObject = Activator.CreateInstance(Type.GetTypeFromCLSID(classId));

            // The cast to T is the interface check, so a failure here must release the instance
            // before the exception leaves, or the COM reference would leak.
            try
            {
                // Return the new wrapper for the COM object, and validate that it supports interface IID type T.
                return new ComObject<T>((T)comObject);
            }
            catch
            {
                // If interface IID type T is not supported, then release the instance that was created above, and throw the cast exception again.
                Marshal.ReleaseComObject(comObject);
                // Rethrowing keeps the original InvalidCastException for the caller.
                throw;
            }
        }

        /// <summary>
        /// Gets the COM object managed by this instance.
        /// </summary>
        /// <exception cref="ObjectDisposedException">This instance has been disposed.</exception>
        public T Object
        {
            get
            {
                // Once disposed, the reference has been released, so handing it out would expose a
                // dead COM object.
                if (_disposed)
                {
                    throw new ObjectDisposedException(GetType().FullName);
                }

                return _obj;
            }
        }

        /// <summary>
        /// Attempts to QueryInterface to a different COM object interface, and returns a ComObject wrapping it.
        /// </summary>
        /// <typeparam name="TOther">The interface type to query for.</typeparam>
        /// <param name="func">The function that, when passed the object returned from the <see cref="Object"/> property, would call a QueryInterface method.</param>
        /// <returns>A ComObject wrapping the requested interface pointer, or null if the interface isn't supported.</returns>
        /// <exception cref="ObjectDisposedException">This instance has been disposed.</exception>
        public ComObject<TOther> CallQI<TOther>(Func<T, object> func)
            where TOther : class
        {
            if (_disposed)
            {
                throw new ObjectDisposedException(GetType().FullName);
            }

            // Call QueryInterface and get an unmanaged pointer.
            object newObj = func(Object);

            // If the unmanaged pointer is not null, wrap it in a new ComObject.
            if (newObj != null)
            {
                // The cast to TOther performs the interface check on the returned pointer.
                try
                {
                    // Wrap the new COM object pointer, and verify that it supports interface <see cref="TOther"/>.
                    return new ComObject<TOther>((TOther)newObj);
                }
                catch
                {
                    // We don't know any better. So we'll dispose of the instance, and rethrow the original exception.
                    Marshal.ReleaseComObject(newObj);
                    // The caller never receives this object, so it is released here before the
                    // exception propagates.
                    throw;
                }
            }

            // Else return null.
            return null;
        }

        /// <summary>
        /// Releases this instance's reference to the COM object, and mark it as disposed.
        /// </summary>
        public void Dispose()
        {
            // Reading Object here is safe only because _disposed is checked first; a second call
            // does nothing.
            if (!_disposed && Object != null)
            {
                Marshal.ReleaseComObject(Object);
                // The flag is set only after a release, so a null object leaves the wrapper not
                // marked as disposed.
                _disposed = true;
            }
        }

        /// <summary>
        /// Validates that a type is a COM interface.
        /// </summary>
        /// <param name="type">The type to evaluate.</param>
        [Conditional("DEBUG")]
        private static void ValidateComInterface(Type type)
        {
        }

        /// <summary>
        /// Validates that a instance is a real COM object.
        /// </summary>
        /// <param name="obj">The instance to validate.</param>
        [Conditional("DEBUG")]
        private static void ValidateComObject(object obj)
        {
        }
    }
}

using System;
using System.Diagnostics;

namespace SpinnakerNET
{
    /// <summary>
    /// Encapsulates everything about a log event which is useful for a log appender to know.
    /// </summary>
    public class ManagedLoggingEventData : IDisposable
    {
        /// <summary>
        /// Only the exception passed to the log call, not one mentioned in the message text.
        /// </summary>
        private Exception m_exceptionObject;
        private string m_domain;
        private ManagedLoggingLevel m_level;
        /// <summary>
        /// May be null when the caller supplied no trace.
        /// </summary>
        private StackTrace m_stackTrace;
        private string m_logger;
        private string m_message;
        private string m_threadName;
        /// <summary>
        /// Stored boxed as ValueType, so readers must cast or unbox to the concrete type the caller
        /// passed; it may be null.
        /// </summary>
        private ValueType m_timestamp;
        private string m_userName;

        /// <summary>
        /// Every argument is kept as given with no checks, so a null passed here comes back
        /// unchanged from the matching property.
        /// </summary>
        public ManagedLoggingEventData(
            string msg,
            string logger,
            ManagedLoggingLevel level,
            ValueType timestamp,
            string threadName,
            StackTrace stackTrace,
            string domain,
            Exception exceptionObject)
        {
            m_message = msg;
            m_exceptionObject = exceptionObject;
            m_domain = domain;
            m_level = level;
            m_stackTrace = stackTrace;
            m_logger = logger;
            m_threadName = threadName;
            m_timestamp = timestamp;
            // Read from the environment when the event is built, so it names the user of the
            // constructing process, and later identity changes never alter this value.
            m_userName = System.Environment.UserName;
        }

        /// <summary>
        /// Gets the message object used to initialize the logging event, the log message.
        /// </summary>
        public virtual string Message
        {
            get
            {
                return  m_message;
            }
        }

        /// <summary>
        /// Gets the logging level of the logger.
        /// </summary>
        public virtual ManagedLoggingLevel Level
        {
            get
            {
                return m_level;
            }
        }

        /// <summary>
        /// Gets the name of the logger.
        /// </summary>
        public virtual string Logger
        {
            get
            {
                return m_logger;
            }
        }

        /// <summary>
        /// Gets the time stamp of the logging.
        /// </summary>
        public virtual ValueType Timestamp
        {
            get
            {
                return m_timestamp;
            }
        }

        /// <summary>
        /// Gets the name of the current thread.
        /// </summary>
        public virtual string TheadName
        {
             get
             {
                 return m_threadName;
             }
        }

        /// <summary>
        /// Gets the stack trace of this logging event or null if it does
        /// not exist.
        /// </summary>
        public virtual StackTrace StackTrace
        {
            get
            {
                return m_stackTrace;
            }
        }

        /// <summary>
        /// Gets the name of the logging domain, application domain,
        /// of the current thread.
        /// </summary>
        public virtual string Domain
        {
            get
            {
                return m_domain;
            }
        }

        /// <summary>
        /// Gets the exception object passed as a parameter to the log method, if any.
        /// </summary>
        /// <remarks>
        /// <para>
        /// This stores the exception object used to call the log method,
        /// not the exception used in the message being logged.
        /// </para>
        /// </remarks>
        public virtual Exception ExceptionObject
        {
            get
            {
                return m_exceptionObject;
            }
        }

        /// <summary>
        /// Gets the user who owns the current thread.
        /// </summary>
        public virtual string UserName
        {
            get
            {
                return m_userName;
            }
        }

        /// <summary>
        /// Implementation of the DIsposable pattern for aggregated Disposables.
        /// </summary>
        protected virtual void Dispose([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool disposing)
        {
        }

        /// <summary>
        /// Implementation of the Disposable pattern for this object.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            // Dispose(true) runs before this so that derived cleanup completes first; suppressing
            // finalization then stops any finalizer a subclass adds from repeating that cleanup.
            System.GC.SuppressFinalize(this);
        }
    }
}

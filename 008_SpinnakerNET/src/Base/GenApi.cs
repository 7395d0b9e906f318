/*
 * Defines the wrapper's exception types: GenericException derives from System.Exception, and the
 * eight other classes derive from GenericException. Each class only forwards its three
 * constructors. The three-argument form stores a native source file name and line number in the
 * exception's Data dictionary, so a handler can read where the native error arose. Catching
 * GenericException handles all of them at once.
 */
using System;

namespace SpinnakerNET.Base
{
    public class GenericException : System.Exception
    {
        public GenericException()
        {
        }

        public GenericException(string message) : base(message)
        {
        }

        /// <summary>
        /// Data is a fresh, empty dictionary on a new exception, so these two Add calls cannot
        /// clash. A caller reads them back as Data["Native.FileName"] (a string) and
        /// Data["Native.LineNumber"] (a boxed int).
        /// </summary>
        public GenericException(string message, string fileName, int line) : base(message)
        {
            Data.Add("Native.FileName", fileName);
            Data.Add("Native.LineNumber", line);
        }
    }

    /// <summary>
    /// Inside this namespace the name ArgumentException binds to this class rather than
    /// System.ArgumentException. Because it does not derive from that type, a catch for
    /// System.ArgumentException does not catch it.
    /// </summary>
    public class ArgumentException : GenericException
    {
        public ArgumentException()
        {
        }

        public ArgumentException(string message) : base(message)
        {
        }

        public ArgumentException(string message, string fileName, int line) : base(message, fileName, line)
        {
        }
    }

    public class OutOfRangeException : GenericException
    {
        public OutOfRangeException()
        {
        }

        public OutOfRangeException(string message) : base(message)
        {
        }

        public OutOfRangeException(string message, string fileName, int line) : base(message, fileName, line)
        {
        }
    }

    public class PropertyException : GenericException
    {
        public PropertyException()
        {
        }

        public PropertyException(string message) : base(message)
        {
        }

        public PropertyException(string message, string fileName, int line) : base(message, fileName, line)
        {
        }
    }

    public class RuntimeException : GenericException
    {
        public RuntimeException()
        {
        }

        public RuntimeException(string message) : base(message)
        {
        }

        public RuntimeException(string message, string fileName, int line) : base(message, fileName, line)
        {
        }
    }

    public class LogicalErrorException : GenericException
    {
        public LogicalErrorException()
        {
        }

        public LogicalErrorException(string message) : base(message)
        {
        }

        public LogicalErrorException(string message, string fileName, int line) : base(message, fileName, line)
        {
        }
    }

    public class AccessException : GenericException
    {
        public AccessException()
        {
        }

        public AccessException(string message) : base(message)
        {
        }

        public AccessException(string message, string fileName, int line) : base(message, fileName, line)
        {
        }
    }

    /// <summary>
    /// This has the same name clash as ArgumentException: it is not System.TimeoutException and is
    /// not caught by handlers for it.
    /// </summary>
    public class TimeoutException : GenericException
    {
        public TimeoutException()
        {
        }

        public TimeoutException(string message) : base(message)
        {
        }

        public TimeoutException(string message, string fileName, int line) : base(message, fileName, line)
        {
        }
    }

    public class DynamicCastException : GenericException
    {
        public DynamicCastException()
        {
        }

        public DynamicCastException(string message) : base(message)
        {
        }

        public DynamicCastException(string message, string fileName, int line) : base(message, fileName, line)
        {
        }
    }
}

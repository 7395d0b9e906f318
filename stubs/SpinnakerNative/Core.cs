// Stand-in for the native camera library under SpinnakerNET: the registry behind every native
// pointer, the one allocator, refusals (the native library's errors) and logging to redirectors.
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Threading;

namespace Spinnaker
{
    /// <summary>Native error codes; twin of SpinnakerNET.Error (same names and numbers).</summary>
    internal enum Error
    {
        SPINNAKER_ERR_SUCCESS = 0,
        SPINNAKER_ERR_ERROR = -1001,
        SPINNAKER_ERR_INVALID_HANDLE = -1002,
        SPINNAKER_ERR_INVALID_PARAMETER = -1003,
        SPINNAKER_ERR_OUT_OF_RANGE = -1004,
        SPINNAKER_ERR_ACCESS_DENIED = -1005,
        SPINNAKER_ERR_WRONG_TYPE = -1006,
        SPINNAKER_ERR_NOT_AVAILABLE = -1007,
    }

    /// <summary>Native log levels by severity; twin of SpinnakerNET.ManagedLoggingLevel.</summary>
    internal enum LogLevel
    {
        LOG_LEVEL_DEBUG = 0,
        LOG_LEVEL_INFO = 1,
    }

    /// <summary>The kind of a refusal, which the managed side maps to its exception type.</summary>
    internal enum RefusalKind { Runtime, OutOfRange, Access, Argument, DynamicCast }

    /// <summary>A refused native call: its kind, code, message, and where and when it was built.</summary>
    internal sealed class Refusal : Exception
    {
        public static readonly string BuildDate, BuildTime;
        public readonly RefusalKind Kind;
        public readonly Error Code;
        public readonly string File;
        public readonly int Line;

        static Refusal()
        {
            DateTime built = System.IO.File.GetLastWriteTime(typeof(Refusal).Assembly.Location);
            BuildDate = built.ToString("MMM dd yyyy", System.Globalization.CultureInfo.InvariantCulture);
            BuildTime = built.ToString("HH:mm:ss", System.Globalization.CultureInfo.InvariantCulture);
        }

        private Refusal(RefusalKind kind, Error code, string message, string file, int line) : base(message)
        {
            Kind = kind; Code = code; File = file; Line = line;
        }

        public static Refusal Of(RefusalKind kind, Error code, string message,
            [CallerFilePath] string file = "", [CallerLineNumber] int line = 0)
        {
            return new Refusal(kind, code, message, Path.GetFileName(file.Replace('\\', '/')), line);
        }
    }

    /// <summary>Every native object: an id in the first 8 bytes of its memory, the object here.</summary>
    internal static unsafe class Registry
    {
        private static readonly Dictionary<long, object> objects = new Dictionary<long, object>();
        private static readonly Dictionary<long, int> refs = new Dictionary<long, int>();
        private static long next = 1L << 40;

        public static long Add(object o)
        {
            lock (objects) { long id = ++next; objects[id] = o; refs[id] = 1; return id; }
        }

        public static void* Alloc(ulong size)
        {
            IntPtr p = Marshal.AllocHGlobal((int)size);
            for (int i = 0; i < (int)size; i++) ((byte*)p)[i] = 0;
            return (void*)p;
        }

        /// <summary>Allocates size bytes holding a new id for o.</summary>
        public static T* New<T>(object o, ulong size) where T : unmanaged
        {
            void* p = Alloc(size);
            *(long*)p = Add(o);
            return (T*)p;
        }

        public static object Find(long id)
        {
            lock (objects) { object o; return objects.TryGetValue(id, out o) ? o : null; }
        }

        public static T Get<T>(void* p) where T : class
        {
            T o = p == null ? null : Find(*(long*)p) as T;
            if (o == null)
                throw Refusal.Of(RefusalKind.Runtime, Error.SPINNAKER_ERR_INVALID_HANDLE, "Invalid handle: the object was released.");
            return o;
        }

        public static void AddRef(long id)
        {
            lock (objects) { if (refs.ContainsKey(id)) refs[id]++; }
        }

        /// <summary>Drops one reference; the object leaves the registry with its last.</summary>
        public static void Release(long id)
        {
            lock (objects)
            {
                int n;
                if (!refs.TryGetValue(id, out n)) return;
                if (n > 1) { refs[id] = n - 1; return; }
                refs.Remove(id);
                objects.Remove(id);
            }
        }

        /// <summary>Frees memory from Alloc (null is a no-op), releasing the object it names.</summary>
        public static void Free(void* p)
        {
            if (p == null) return;
            Release(*(long*)p);
            Marshal.FreeHGlobal((IntPtr)p);
        }

        public static List<T> All<T>() where T : class
        {
            var list = new List<T>();
            lock (objects) foreach (object o in objects.Values) if (o is T t) list.Add(t);
            return list;
        }
    }

    /// <summary>One log record handed to redirectors as a LoggingEventDataPtr.</summary>
    internal sealed class LogRecord
    {
        public string Message, Category, ThreadName;
        public LogLevel Level;
        public DateTime Timestamp;
    }

    /// <summary>The library's log: each record goes to every live redirector.</summary>
    internal static unsafe class Log
    {
        public static void Write(LogLevel level, string message)
        {
            var record = new LogRecord
            {
                Message = message, Category = "Spinnaker", Level = level, Timestamp = DateTime.Now,
                ThreadName = Thread.CurrentThread.Name ?? Thread.CurrentThread.ManagedThreadId.ToString()
            };
            var data = Registry.New<LoggingEventDataPtr>(record, 16);
            try
            {
                foreach (var r in Registry.All<SpinnakerNET.LoggingEventRedirector.Target>())
                    r.Callback(data);
            }
            finally { Registry.Free(data); }
        }
    }

    /// <summary>Reads a log record through the given LoggingEventDataPtr.</summary>
    internal static unsafe class LoggingEventData
    {
        private static LogRecord Of(ref LoggingEventDataPtr d)
        {
            fixed (LoggingEventDataPtr* p = &d) return Registry.Get<LogRecord>(p);
        }

        public static string GetLogMessage(this ref LoggingEventDataPtr d) { return Of(ref d).Message; }
        public static string GetCategoryName(this ref LoggingEventDataPtr d) { return Of(ref d).Category; }
        public static LogLevel GetPriority(this ref LoggingEventDataPtr d) { return Of(ref d).Level; }
        public static DateTime GetTimestamp(this ref LoggingEventDataPtr d) { return Of(ref d).Timestamp; }
        public static string GetThreadName(this ref LoggingEventDataPtr d) { return Of(ref d).ThreadName; }
    }

    internal static unsafe class NativeMethods
    {
        public static void CopyInterfacePtr(InterfacePtr* target, InterfacePtr* source)
        {
            long id = *(long*)source;
            Registry.AddRef(id);
            *(long*)target = id;
        }

        public static void DestroyInterfacePtr(InterfacePtr* target)
        {
            Registry.Release(*(long*)target);
            *(long*)target = 0;
        }
    }
}

namespace SpinnakerNET
{
    internal static unsafe class Module1
    {
        public static void* @new(ulong size) { return Spinnaker.Registry.Alloc(size); }
        public static void delete(void* p, ulong size) { Spinnaker.Registry.Free(p); }

        /// <summary>Destructors of native chunk and event ports and bounding-box results: drop the object.</summary>
        public static void akr(Spinnaker.GenApi.CChunkPort* p) { Drop(p); }
        public static void alm(Spinnaker.GenApi.CEventPort* p) { Drop(p); }
        public static void amj(Spinnaker.InferenceBoundingBoxResult* p) { Drop(p); }

        /// <summary>Copy constructor of a bounding-box result: shares the source's object.</summary>
        public static Spinnaker.InferenceBoundingBoxResult* amk(Spinnaker.InferenceBoundingBoxResult* p, Spinnaker.InferenceBoundingBoxResult* source)
        {
            long id = *(long*)source;
            Spinnaker.Registry.AddRef(id);
            *(long*)p = id;
            return p;
        }

        private static void Drop(void* p)
        {
            Spinnaker.Registry.Release(*(long*)p);
            *(long*)p = 0;
        }
    }

    /// <summary>Native redirector of log records to a managed callback (48 bytes).</summary>
    [StructLayout(LayoutKind.Sequential, Size = 48)]
    internal unsafe struct LoggingEventRedirector
    {
        private long id;

        internal sealed class Target { public OnLoggingEventDelegate Callback; }

        public static LoggingEventRedirector* New() { return (LoggingEventRedirector*)Module1.@new(48); }

        /// <summary>Constructs the redirector in place around its callback and returns it.</summary>
        public LoggingEventRedirector* myself(OnLoggingEventDelegate callback, bool enabled)
        {
            id = Spinnaker.Registry.Add(new Target { Callback = callback });
            fixed (LoggingEventRedirector* p = &this) return p;
        }

        /// <summary>Destroys the redirector: no record reaches its callback afterwards.</summary>
        public void Destroy()
        {
            Spinnaker.Registry.Release(id);
            id = 0;
        }
    }
}

namespace SpinnakerNET.GenApi.Helper
{
    internal static unsafe class NativeMethods
    {
        public static void* @new(ulong size) { return Spinnaker.Registry.Alloc(size); }
        public static void delete(void* p, ulong size) { Spinnaker.Registry.Free(p); }

        public static LoggingEventRedirector* LoggingEventRedirector_new_with_OnLoggingEvent(
            LoggingEventRedirector* p, OnLoggingEventDelegate callback, int enabled)
        {
            return p->myself(callback, enabled != 0);
        }
    }
}

namespace msclr.interop
{
    internal static unsafe class NativeMethods
    {
        public static void Free(void* p) { Spinnaker.Registry.Free(p); }
    }
}

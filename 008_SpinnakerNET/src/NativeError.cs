using System;

namespace SpinnakerNET
{
    /// <summary>
    /// Turns a native refusal into the managed exception of its layer: a SpinnakerNET.Base
    /// exception of its kind at the GenApi layer, a SpinnakerException at the library layer.
    /// </summary>
    internal static class NativeError
    {
        internal static T GenApi<T>(Func<T> call)
        {
            try { return call(); }
            catch (Spinnaker.Refusal r) { throw ToGenApi(r); }
        }

        internal static void GenApi(Action call)
        {
            try { call(); }
            catch (Spinnaker.Refusal r) { throw ToGenApi(r); }
        }

        internal static T Library<T>(Func<T> call)
        {
            try { return call(); }
            catch (Spinnaker.Refusal r) { throw ToLibrary(r); }
        }

        internal static void Library(Action call)
        {
            try { call(); }
            catch (Spinnaker.Refusal r) { throw ToLibrary(r); }
        }

        internal static Exception ToGenApi(Spinnaker.Refusal r)
        {
            switch (r.Kind)
            {
                case Spinnaker.RefusalKind.OutOfRange: return new Base.OutOfRangeException(r.Message, r.File, r.Line);
                case Spinnaker.RefusalKind.Access: return new Base.AccessException(r.Message, r.File, r.Line);
                case Spinnaker.RefusalKind.Argument: return new Base.ArgumentException(r.Message, r.File, r.Line);
                case Spinnaker.RefusalKind.DynamicCast: return new Base.DynamicCastException(r.Message, r.File, r.Line);
                default: return new Base.RuntimeException(r.Message, r.File, r.Line);
            }
        }

        internal static SpinnakerException ToLibrary(Spinnaker.Refusal r)
        {
            var e = new SpinnakerException(r.Message, (Error)(int)r.Code);
            e.Data["Native.FileName"] = r.File;
            e.Data["Native.LineNumber"] = r.Line;
            e.Data["Native.BuildDate"] = Spinnaker.Refusal.BuildDate;
            e.Data["Native.BuildTime"] = Spinnaker.Refusal.BuildTime;
            e.Data["Native.ErrorMessage"] = r.Message;
            return e;
        }
    }
}

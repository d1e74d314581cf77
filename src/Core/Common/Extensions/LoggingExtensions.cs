/*
 * Funnels every log call into Write, whether it comes from the object extensions or from
 * OMENEventSource.Log, and Write emits one Trace line. The output goes to whatever Trace listeners
 * are attached.
 */
using System;
using System.Diagnostics;

namespace IXVEVO.Omen.Core.Common.Extensions
{
    /// <summary>
    /// Logging for any object: each call writes one line (level, the caller's type, the message)
    /// to System.Diagnostics.Trace.
    /// </summary>
    public static class LoggingExtensions
    {
        public static void LogInfo(this object source, string message)
        {
            // GetType gives the runtime type, so a null source throws NullReferenceException.
            Write("Info", source.GetType(), message);
        }

        public static void LogError(this object source, string message)
        {
            Write("Error", source.GetType(), message);
        }

        public static void LogTrace(this object source, string message)
        {
            Write("Trace", source.GetType(), message);
        }

        public static void LogException(this object source, Exception exception)
        {
            // ToString includes the stack trace and any inner exceptions, and the line is logged
            // at Error level.
            Write("Error", source.GetType(), exception.ToString());
        }

        internal static void Write(string level, Type source, string message)
        {
            // Name has no namespace, so LogError from a CryptUtil writes "Error CryptUtil: ...".
            Trace.WriteLine($"{level} {source.Name}: {message}");
        }
    }

    /// <summary>
    /// The program's event log.
    /// </summary>
    public sealed class OMENEventSource
    {
        public static readonly OMENEventSource Log = new OMENEventSource();

        public void Info(string message)
        {
            LoggingExtensions.Write("Info", typeof(OMENEventSource), message);
        }
    }
}

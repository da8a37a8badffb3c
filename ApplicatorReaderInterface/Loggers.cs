/*
 * Provides two static-only logging wrappers whose private constructors prevent instantiation. Each
 * call constructs a ZalraRex.TraceEntry and discards it. DataLogger uses TraceLevel.Verbose,
 * AppLogger uses TraceLevel.Error, and both use the sender "Impinj Reader", except
 * DataLogger.TraceEntry, which passes the caller's level and sender through unchanged.
 */
using System;
using System.Diagnostics;

namespace ApplicatorReaderInterface
{
    public sealed class DataLogger
    {
        private DataLogger()
        {
        }

        public static void TraceEntry(string Message, System.Diagnostics.TraceLevel TraceLev, string Sender)
        {
            new ZalraRex.TraceEntry(Message, TraceLev, Sender);
        }

        /// <summary>
        /// The text is built with string.Format, so a brace in Fmt that is not a valid placeholder
        /// throws FormatException.
        /// </summary>
        public static void Log(string Fmt, params Object[] Params)
        {
            new ZalraRex.TraceEntry(string.Format(Fmt, Params), TraceLevel.Verbose, "Impinj Reader");
        }

        public static void Log(string Message)
        {
            new ZalraRex.TraceEntry(Message, TraceLevel.Verbose, "Impinj Reader");
        }
    }

    public sealed class AppLogger
    {
        private AppLogger()
        {
        }

        /// <summary>
        /// Members count up from None = 0, so Critical is 1 and Configuration is 5.
        /// </summary>
        public enum LogLevel
        {
            None = 0,
            Critical,
            Error,
            Warning,
            Information,
            Configuration
        }

        public static void LogMsg(LogLevel Lev, string Message)
        {
            new ZalraRex.TraceEntry(Message, TraceLevel.Error, "Impinj Reader");
        }

        public static void LogMsg(LogLevel Lev, string Fmt, params Object[] Params)
        {
            new ZalraRex.TraceEntry(string.Format(Fmt, Params), TraceLevel.Error, "Impinj Reader");
        }
    }
}

/*
 * Exceptions whose constructors create an Error-level TraceEntry for the device, and in two
 * overloads for the calling type. The entry is therefore made when the exception is constructed,
 * even if it is never thrown. TraceInvalidArgumentException keeps the bad parameter's name, value
 * and optional bounds as public fields and formats them into the message.
 */
using System;
using System.Diagnostics;

namespace ZalraRex
{
    public class TraceException : Exception
    {
        public TraceException(Type caller, string device, string message)
            : base(message)
        {
            new TraceEntry("Error: " + message, TraceLevel.Error, caller, device);
        }

        public TraceException(string device, string message)
            : base(message)
        {
            new TraceEntry("Error: " + message, TraceLevel.Error, device);
        }

        public TraceException(Type caller, string device, string message, string extraDebugMessage)
            : base(message)
        {
            // extraDebugMessage is appended with no separator and reaches only the trace entry;
            // Message holds message alone.
            new TraceEntry("Error: " + message + extraDebugMessage, TraceLevel.Error, caller, device);
        }

    }

    public class TraceInvalidArgumentException : TraceException
    {

        public string ParameterName;
        public string ActualValue;
        /// <summary>
        /// The bounds stay empty unless the five-argument constructor supplies them.
        /// </summary>
        public string ValidUpperBound = String.Empty;
        public string ValidLowerBound = String.Empty;

        public TraceInvalidArgumentException(string device, string parameterName, string actualValue)
            : base(device, String.Format("The value ({0}) for parameter '{1}' is invalid.", actualValue, parameterName))
        {
            ParameterName = parameterName;
            ActualValue = actualValue;
        }

        /// <summary>
        /// For example, actualValue "12" with bounds "0" and "10" gives: The value (12) for
        /// parameter 'x' is invalid.  Values (0 through 10) are valid.
        /// </summary>
        public TraceInvalidArgumentException(string device, string parameterName, string actualValue, string validLowerBound, string validUpperBound)
            : base(device, String.Format("The value ({0}) for parameter '{1}' is invalid.  Values ({2} through {3}) are valid.",
                actualValue, parameterName, validLowerBound, validUpperBound))
        {
            ParameterName = parameterName;
            ActualValue = actualValue;
            ValidUpperBound = validUpperBound;
            ValidLowerBound = validLowerBound;
        }
    }
}

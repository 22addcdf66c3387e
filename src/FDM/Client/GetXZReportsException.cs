using System;
using System.Runtime.Serialization;

namespace FDM.Client
{
    /// <summary>
    /// An Exception class.
    /// </summary>
    /// <remarks>
    /// This Exception class reports any errors that happen during the
    /// process of retreiving X and/or Z reports from the server.
    /// </remarks>
    [System.Runtime.InteropServices.ComVisible(false)]
    public sealed class GetXZReportsException : Exception
    {
        /// <summary>
        /// Wraps the last exception seen while trying every server address. GetData throws this in
        /// place of returning a report.
        /// </summary>
        internal GetXZReportsException(Exception exception)
            : base("Unable to get the X and/or Z reports.", exception) { }

        internal GetXZReportsException() : base() { }

        internal GetXZReportsException(string message) : base(message) { }

        internal GetXZReportsException(string message, Exception inner)
            : base(message, inner) { }

        internal GetXZReportsException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        { }
    }
}

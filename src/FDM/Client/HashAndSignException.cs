/*
 * Signals that hashing and signing a PosEvent failed. The single-argument constructor wraps the
 * cause under a fixed message. Internal constructors mean only this assembly creates it, and
 * ComVisible(false) keeps it out of the COM interface.
 */
using System;
using System.Runtime.Serialization;
using System.Runtime.InteropServices;
using System.Security;

namespace FDM.Client
{
    [ComVisible(false)]
    public sealed class HashAndSignException : Exception
    {
        internal HashAndSignException(Exception exception)
            : base("Unable to hash and sign the PosEvent.", exception)
        {
        }

        internal HashAndSignException()
        {
        }

        internal HashAndSignException(string message)
            : base(message)
        {
        }

        internal HashAndSignException(string message, Exception inner)
            : base(message, inner)
        {
        }

        internal HashAndSignException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {

        }
    }
}

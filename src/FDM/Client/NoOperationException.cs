/*
 * Exception reported when a no-operation (NOP) call fails. It is hidden from COM, and every
 * constructor is internal, so only this assembly creates it.
 */
using System;
using System.Web;
using System.Text;
using System.Net.Sockets;
using System.Security.Permissions;
using System.Runtime.InteropServices;

namespace FDM.Client
{
  [ComVisible(false)]
  public sealed class NoOperationException : Exception
  {
    /// <summary>
    /// Keeps the underlying failure as InnerException under a fixed message.
    /// </summary>
    internal NoOperationException(Exception exception)
      : base("Unable to perform the NOP (no operation).", exception)
    {
    }

    internal NoOperationException()
    {
    }

    internal NoOperationException(string message)
      : base(message)
    {
    }

    internal NoOperationException(string message, Exception inner)
      : base(message, inner)
    {
    }

    internal NoOperationException(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
      : base(info, context)
    {
    }
  }
}

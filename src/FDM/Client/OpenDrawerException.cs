/*
 * Exception for a failed registration of an open drawer event; the single-argument constructor
 * wraps the cause under a fixed message, the rest are the standard message, inner and
 * serialization forms, all internal.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;

namespace FDM.Client
{
	[ComVisible(false)]
	public sealed class OpenDrawerException
		: Exception
	{
		internal OpenDrawerException(Exception exception)
			: base("Unable to register the open drawer event.",exception)
		{
		}
		internal OpenDrawerException()
		{
		}
		internal OpenDrawerException(string message)
			: base(message)
		{
		}
		internal OpenDrawerException(string message,Exception inner)
			: base(message,inner)
		{
		}
		internal OpenDrawerException(SerializationInfo info,StreamingContext context)
			: base(info,context)
		{
		}
	}
}

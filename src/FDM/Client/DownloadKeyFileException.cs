/*
 * Exception for a failed key file download; the single-argument constructor wraps the cause under
 * a fixed message, and the others are the standard message, inner and serialization forms, all
 * internal.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;

namespace FDM.Client
{
	[ComVisible(false)]
	public sealed class DownloadKeyFileException
		: Exception
	{
		internal DownloadKeyFileException(Exception exception)
			: base("Unable to download the KeyFile.",exception)
		{
		}
		internal DownloadKeyFileException()
		{
		}
		internal DownloadKeyFileException(string message)
			: base(message)
		{
		}
		internal DownloadKeyFileException(string message,Exception inner)
			: base(message,inner)
		{
		}
		internal DownloadKeyFileException(SerializationInfo info,StreamingContext context)
			: base(info,context)
		{
		}
	}
}

using System;
using System.Text;

namespace FDM.Client
{
	internal class UrlHelper
	{
		internal static string Create(string Server, int Port)
		{
			return Create(Server, Port, null);
		}

		internal static string Create(string Server, int Port, string Path)
		{
			if (String.IsNullOrEmpty(Server)) return String.Empty;
			if (Server.StartsWith("http://", StringComparison.InvariantCultureIgnoreCase))
			{
				if (Server.Length <= 7) return String.Empty;
				Server = Server.Substring(7);
			}

			Server = Server.TrimEnd(new Char[] { '/' });
			bool hassep = Server.Contains(":");
			StringBuilder builder = new StringBuilder();
			builder.Append("http://");
			if (hassep && !Server.StartsWith("[")) builder.Append("[");
			builder.Append(Server);
			if (hassep && !Server.EndsWith("]")) builder.Append("]");
			// Port 80 is omitted as the http default.
			if (80 != Port)
			{
				builder.Append(":");
				builder.Append(Port);
			}

			if(!String.IsNullOrEmpty(Path))
			{
				if (!Path.StartsWith("/")) builder.Append("/");
				builder.Append(Path);
			}

			return builder.ToString();
		}
	}
}

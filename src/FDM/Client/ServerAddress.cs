using System;
using System.Linq;
using System.Text;

namespace FDM.Client {
	internal class ServerAddress {
		private readonly string servername;
		private readonly string address;
		private readonly string addressType;
		private readonly int port;
		/// <summary>
		/// All other fields are readonly, so the cached URL never goes stale.
		/// </summary>
		private string url; // Built on first use by GetURL
		
		/// <summary>
		/// Address must not be null; its fields are read directly.
		/// </summary>
		internal ServerAddress(string ServerName, DTO.ClientKeyServerAddressDTO Address) {
			this.servername = ServerName;
			this.address = Address.Address;
			this.addressType = Address.AddressType;
			this.port = Address.Port;
			this.url = null; // Built on first use by GetURL
		}

		public string ServerName {
			get { return this.servername; }
		}
		
		public string Address {
			get { return this.address; }
		}
		
		public int Port {
			get { return this.port; }
		}

		/// <summary>
		/// Builds the base URL of the server, e.g. http://1.2.3.4:8080 or http://[0:0:0:0:0:0:0:1]:8080.
		/// Port 80 is left out.
		/// </summary>
		/// <returns></returns>
		internal string GetURL() {
			if(this.url != null)
				return this.url;
			
			switch(this.addressType) {
				case "DNS": // myserver.mydomain.com
				case "IPv4": // 127.0.0.1
				case "LoopbackIPv4": // 127.0.0.1
					StringBuilder sb1 = new StringBuilder();
					sb1.Append("http://");
					sb1.Append(this.address);
					if(80 != this.port) { // if 80 then default; no need for two notations
						sb1.Append(":");
						sb1.Append(this.port);
					}
					this.url = sb1.ToString();
					break;
				
				case "IPv6": // 0:0:0:0:0:0:0:1
				case "LoopbackIPv6": // 0:0:0:0:0:0:0:1
					StringBuilder sb2 = new StringBuilder();
					// The brackets keep the colons inside an IPv6 address from being read as the
					// port separator.
					sb2.Append("http://[");
					sb2.Append(this.address);
					if(80 != this.port) { // if 80 then default; no need for two notations
						sb2.Append("]:");
						sb2.Append(this.port);
					} else
						sb2.Append("]");
					this.url = sb2.ToString();
					break;
				
				default:
					// An unknown type caches an empty URL, so all such instances compare equal and
					// share a hash.
					this.url = String.Empty;
					break;
			}

			return this.url;
		}
		
		public override bool Equals(object obj) {
			ServerAddress serverAddress = obj as ServerAddress;
			if(serverAddress == null)
				return false;
			
			return this.GetURL() == serverAddress.GetURL();
		}

		public override int GetHashCode() {
			return this.GetURL().GetHashCode();
		}

		public override string ToString() {
			return this.GetURL();
		}
	}
}

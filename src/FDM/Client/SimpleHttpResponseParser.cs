/*
 * Parses a raw HTTP response that arrives in byte chunks through ParseBytes. In header mode it
 * splits lines on LF, drops CR and collects each line. The first empty line triggers
 * ProcessHeaders, which reads the status code, Content-Length and Server header and switches to
 * body mode. Body bytes then gather in the same memory stream, and IsComplete compares their count
 * with Content-Length so a caller can keep feeding bytes until GetBody returns text. StatusCode
 * and GetServerHeader keep their default values until the blank line has been parsed.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Text;

namespace FDM.Client
{
    internal class SimpleHttpResponseParser : IDisposable
    {
        /// <summary>
        /// Header lines in arrival order, without CR or LF; index 0 is the status line.
        /// </summary>
        private List<String> headers;
        private bool is_processing_headers;
        /// <summary>
        /// Holds the header line being built while in header mode, and the body bytes once the
        /// headers are done.
        /// </summary>
        private System.IO.MemoryStream currentBuffer;
        private HttpStatusCode statusCode;
        private string serverHeader;
        /// <summary>
        /// Stays 0 when no Content-Length header that parses as an int is present.
        /// </summary>
        private int content_length;

        internal SimpleHttpResponseParser()
        {
            this.headers = new List<String>();
            this.currentBuffer = new System.IO.MemoryStream();
            this.is_processing_headers = true;
        }

        private void ProcessHeaders()
        {
            this.is_processing_headers = false;

            // process statuscode
            if (0 != this.headers.Count)
            {
                // For example, "HTTP/1.1 200 OK" splits into three parts and gives 200, while
                // "HTTP/1.1 204" has only two parts and gives 0.
                string[] arrStatus = this.headers[0].Split(new char[] {' '});
                int intStatus = 0;

                if (arrStatus != null && 3 <= arrStatus.Length && int.TryParse(arrStatus[1], out intStatus))
                {
                    // Valid HTTP 1.1 statuscode
                    this.statusCode = (HttpStatusCode)intStatus;
                }
                else
                {
                    // Buggy http response.
                    this.statusCode = 0;
                }
            }

            if (1 < this.headers.Count)
            {
                char[] arrSeparator = {':'};

                for (int index = 1; index < this.headers.Count; index++)
                {
                    // Splitting at the first colon only keeps values that contain colons intact.
                    // "Content-Length: 42" gives " 42", which int.TryParse accepts despite the
                    // leading space.
                    string[] arrString = this.headers[index].Split(arrSeparator, 2, StringSplitOptions.RemoveEmptyEntries);

                    if (arrString != null && 0 != arrString.Length)
                    {
                        int intLength = 0;
                        string strHeader = arrString[0].Trim();

                        if ("Content-Length".Equals(strHeader, StringComparison.InvariantCultureIgnoreCase) 
                            && 2 <= arrString.Length
                            && int.TryParse(arrString[1], out intLength))
                        {
                            // If Content-Length appears more than once, the later value replaces
                            // the earlier one.
                            this.content_length = intLength;
                        }
                        else
                        if ("Server".Equals(strHeader, StringComparison.InvariantCultureIgnoreCase))
                        {
                            // Stores the whole header line with its name, e.g. "Server: x", not
                            // just the value.
                            this.serverHeader = this.headers[index];
                        }
                    }
                    
                }
            }
        }

        internal bool IsComplete
        {
            get
            {
                if (this.is_processing_headers)
                    return false;

                // When content_length is 0, the response counts as complete only while no body
                // bytes have arrived. Any byte beyond Content-Length also makes this false.
                if (this.content_length == this.currentBuffer.Position)
                    return true;

                return false;
            }
        }

        internal HttpStatusCode StatusCode
        {
            get
            {
                return this.statusCode;
            }
        }

        internal string GetBody()
        {
            if (!this.IsComplete)
                return null;

            return Encoding.UTF8.GetString(this.currentBuffer.ToArray());
        }

        internal string GetServerHeader()
        {
            return this.serverHeader;
        }

        internal void ParseBytes(Byte[] buffer, int start, int length)
        {
            // A chunk may end anywhere, even mid-line, because the partial line and the header
            // flag carry over to the next call.
            for (int index = start; index < (start+length); index++)
            {
                switch (buffer[index])
                {
                    case 10:
                        if (!this.is_processing_headers) this.currentBuffer.WriteByte(buffer[index]);
                        else
                        // An empty line ends the headers.
                        if (this.currentBuffer.Position == 0)
                        {
                            // The buffer is empty at this point, so body bytes start at position 0
                            // and Position equals the body length so far.
                            this.ProcessHeaders();
                        }
                        else
                        {
                            this.headers.Add(Encoding.UTF8.GetString(this.currentBuffer.ToArray()));
                            // Swapping in a new stream starts the next header line empty.
                            this.currentBuffer.Dispose();
                            this.currentBuffer = new System.IO.MemoryStream();
                        }
                        break;

                    case 13:
                        // Ignore carriage return.
                        if (this.is_processing_headers)
                            break;

                        // In body mode CR bytes are kept, so the body is returned byte for byte.
                        this.currentBuffer.WriteByte(buffer[index]);
                        break;

                    default:
                        this.currentBuffer.WriteByte(buffer[index]);
                        break;
                }
            }
           
        }

        public void Dispose()
        {
            if (this.currentBuffer != null)
                this.currentBuffer.Dispose();
        }
    }
}

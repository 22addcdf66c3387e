/*
 * Wraps the outcome of a no-operation request for .NET and COM callers, built either from an error
 * reply or from a successful reply that carries NoOperationStateDTO data. Each constructor records
 * the server version, the request event and the reply encoded as JSON, and ToString later returns
 * that same text. Which fields are set marks the kind of result. The error path fills errors,
 * possibly with an empty array, and leaves nopstate null. The success path fills nopstate and
 * leaves errors null.
 */
using System;
using System.Text;

namespace FDM.Client
{
    [System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.None)]
    [System.Runtime.InteropServices.ComVisible(true)]
    [System.Runtime.InteropServices.Guid("1FB9C2CD-5073-4685-B487-55EEDB7F907E")]
    [System.Runtime.InteropServices.ProgId("FDM.Client.NoOperationResult")]
    public sealed class NoOperationResult : COMInterface.INoOperationResult
    {
        private string serverversion;
        private NoOperationEvent nopevent;
        /// <summary>
        /// Null unless built from a success reply; HasFDM and the FDM properties test it before
        /// reading.
        /// </summary>
        private DTO.NoOperationStateDTO nopstate;
        /// <summary>
        /// After the error-reply constructor this is non-null, possibly empty; after the
        /// success-reply constructor it is null. HasErrors depends on this split.
        /// </summary>
        private Error[] errors;
        private string json;

        internal NoOperationResult(string ServerVersion, NoOperationEvent Event, DTO.RestErrorReplyDTO Reply)
        {
            this.serverversion = ServerVersion;
            this.nopevent = Event;

            // Errors are copied only when the reply exists, reports ResponseStatus false and lists
            // at least one error. For example, a reply with ResponseStatus false and an empty
            // Errors list falls through to the empty array below.
            if (null != Reply && !Reply.ResponseStatus && null != Reply.Errors && 0 != Reply.Errors.Count)
            {
                this.errors = new Error[Reply.Errors.Count];
                for (int i = 0; i < Reply.Errors.Count; i++)
                {
                    this.errors[i] = new Error(Reply.Errors[i]);
                }
            }
            else
            {
                this.errors = new Error[0];
            }

            // The JSON is produced once here, and ToString returns it for the life of the object.
            this.json = JSON.Encoder.Encode(Reply);
        }

        internal NoOperationResult(string ServerVersion, NoOperationEvent Event, DTO.RestNoOperationReplyDTO Reply)
        {
            this.serverversion = ServerVersion;
            this.nopevent = Event;
            // Reply is dereferenced directly, so this constructor needs a non-null reply; a null
            // Data still gives HasFDM false.
            this.nopstate = Reply.Data;
            this.errors = null;
            this.json = JSON.Encoder.Encode(Reply);
        }


        public string ServerVersion { get { return this.serverversion; } }


        /// <summary>
        /// Hands out a new NoOperationEvent built from the stored one rather than the stored
        /// instance.
        /// </summary>
        public NoOperationEvent Event { get { return new NoOperationEvent(this.nopevent); } }


        /// <summary>
        /// Tests only for null, so any result from the error-reply constructor reports true,
        /// including one that holds zero errors.
        /// </summary>
        public bool HasErrors { get { return (null != this.errors); } }


        public Error[] Errors { get { return this.errors; } }


        public bool HasFDM { get { return (null != this.nopstate); } }


        public string FDMSerialNumber
        {
            get
            {
                if (null != this.nopstate && null != this.nopstate.FDMSerialNumber)
                {
                    return this.nopstate.FDMSerialNumber;
                }
                return string.Empty;
            }
        }


        public bool FDMMemory90
        {
            // False when there is no state or no serial number, whatever FDMMemory90 in the DTO
            // holds.
            get { return (null != this.nopstate && null != this.nopstate.FDMSerialNumber && this.nopstate.FDMMemory90); }
        }


        public string VSCIdentificationNumber
        {
            get
            {
                if (null != this.nopstate && null != this.nopstate.VSCIdentificationNumber)
                {
                    return this.nopstate.VSCIdentificationNumber;
                }
                return string.Empty;
            }
        }


        /// <summary>
        /// Compares event, state and errors; the server version and the JSON text take no part.
        /// </summary>
        public override bool Equals(object obj)
        {
            NoOperationResult that = obj as NoOperationResult;

            if (null == that)
            {
                return false;
            }

            if (
                (null != this.nopevent && !this.nopevent.Equals(that.nopevent)) ||
                (null == this.nopevent && null != that.nopevent)
                )
            {
                return false;
            }

            if (
                (null != this.nopstate && !this.nopstate.Equals(that.nopstate)) ||
                (null == this.nopstate && null != that.nopstate)
                )
            {
                return false;
            }

            // Error arrays match when both are null, or when both hold equal errors in the same
            // order by SequenceEqual. An empty array and null do not match.
            if (
                (null != this.errors && (null == that.errors || !System.Linq.Enumerable.SequenceEqual(this.errors, that.errors))) ||
                (null == this.errors && null != that.errors)
                )
            {
                return false;
            }

            return true;
        }


        /// <summary>
        /// Builds a string from the same three parts Equals compares, skipping nulls, and hashes
        /// that string.
        /// </summary>
        public override int GetHashCode()
        {
            StringBuilder hashdata = new StringBuilder();

            if (null != this.nopevent)
            {
                hashdata.Append(this.nopevent.ToString());
            }
            if (null != this.nopstate)
            {
                hashdata.Append(this.nopstate.ToString());
            }
            if (null != this.errors)
            {
                foreach (Error err in this.errors)
                {
                    hashdata.Append(err.ToString());
                }
            }

            return hashdata.ToString().GetHashCode();
        }


        public override string ToString()
        {
            return this.json;
        }


        public string ToString(bool Formatted)
        {
            if (!Formatted)
            {
                return this.ToString();
            }
            else
            {
                return JSON.Formatter.Format(this.ToString());
            }
        }
    }
}

/*
 * Carries one open-drawer event for COM callers together with the server's answer. An error reply
 * becomes an array of Error objects plus its encoded JSON, while an accepted reply keeps its JSON
 * text as received. Equality and hashing cover the event and errors, and ToString returns the
 * stored JSON, optionally formatted.
 */
using System;
using System.Linq;
using System.Text;
using System.Runtime.InteropServices;
using System.Runtime.Serialization.Formatters.Binary;

using FDM.Client.COMInterface;
using FDM.DTO;
using FDM.JSON;

namespace FDM.Client
{
    [ProgId("FDM.Client.OpenDrawerResult")]
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    [Guid("05C8A359-C2EA-4D23-9AB9-B1DF3869AEB2")]
    public sealed class OpenDrawerResult : IOpenDrawerResult
    {
        private OpenDrawerEvent opendrawerevent = null;
        private Error[] errors = null;

        private string json;

        /// <summary>
        /// Errors are filled only for a reply with ResponseStatus false and at least one error.
        /// Otherwise an empty array is stored. The JSON is the encoded reply.
        /// </summary>
        internal OpenDrawerResult(OpenDrawerEvent Event, RestErrorReplyDTO Reply)
        {
            this.opendrawerevent = Event;

            if ((null != Reply) && (!Reply.ResponseStatus) && (null != Reply.Errors) && (0 < Reply.Errors.Count))
            {
                this.errors = new Error[Reply.Errors.Count];

                for (int errorIndex = 0; errorIndex < Reply.Errors.Count; ++errorIndex)
                {
                    errors[errorIndex] = new Error(Reply.Errors[errorIndex]);
                }
            }
            else
            {
                this.errors = new Error[0];
            }

            this.json = FDM.JSON.Encoder.Encode(Reply);
        }

        /// <summary>
        /// For accepted replies: errors is null, so HasErrors is false, and the JSON text is kept
        /// as given.
        /// </summary>
        internal OpenDrawerResult(OpenDrawerEvent Event, string JSON)
        {
            this.opendrawerevent = Event;
            this.errors = null;

            this.json = JSON;
        }

        /// <summary>
        /// Each read constructs a new OpenDrawerEvent from the stored one rather than returning the
        /// stored instance.
        /// </summary>
        public OpenDrawerEvent Event { get { return new OpenDrawerEvent(this.opendrawerevent); } }
        public bool HasErrors { get { return (null != this.errors); } }
        public Error[] Errors { get { return this.errors; } }

        /// <summary>
        /// A null event or errors only match null. Errors are compared element by element, and the
        /// JSON text is ignored.
        /// </summary>
        public override bool Equals(object obj)
        {
            OpenDrawerResult o = obj as OpenDrawerResult;
            if (null == o) return false;

            if (((null != this.opendrawerevent) && (!this.opendrawerevent.Equals(o.opendrawerevent))) || ((null == this.opendrawerevent) && (null != o.opendrawerevent)))
                return false;

            if (((null != this.errors) && (null == o.errors || !this.errors.SequenceEqual(o.errors))) || ((null == this.errors) && (null != o.errors)))
                return false;

            return true;
        }

        /// <summary>
        /// Joins the ToString text of the event and each error, matching the members Equals uses.
        /// </summary>
        public override int GetHashCode()
        {
            StringBuilder builder = new StringBuilder();

            if (null != this.opendrawerevent) builder.Append(this.opendrawerevent.ToString());

            if (null != this.errors)
            {
                foreach (Error error in this.errors)
                {
                    builder.Append(error.ToString());
                }
            }

            return builder.ToString().GetHashCode();
        }

        override public string ToString()
        {
            return json;
        }

        /// <summary>
        /// With Formatted true, the stored JSON goes through Formatter.Format.
        /// </summary>
        public string ToString(bool Formatted)
        {
            if (!Formatted)
                return ToString();

            return FDM.JSON.Formatter.Format(ToString());
        }
    }
}

/*
 * Carries one drawer in/out event for COM callers together with the server's answer. An error
 * reply is converted into an array of Error objects and kept as encoded JSON, while an accepted
 * reply keeps its JSON text as received. Equality and hashing use the event and errors only, and
 * ToString returns the stored JSON, optionally formatted.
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
    [Guid("2D73B066-FE60-45B2-BA87-28A73C6D528A")]
    [ProgId("FDM.Client.DrawerInOutResult")]
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    public sealed class DrawerInOutResult : IDrawerInOutResult
    {
        private DrawerInOutEvent drawerinoutevent = null;
        private Error[] errors = null;

        private string json;

        /// <summary>
        /// Errors are filled only when the reply has ResponseStatus false and at least one error.
        /// Otherwise an empty array is stored. The JSON text is the encoded reply.
        /// </summary>
        internal DrawerInOutResult(DrawerInOutEvent Event, RestErrorReplyDTO Reply)
        {
            this.drawerinoutevent = Event;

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
        /// For accepted replies: errors stays null, so HasErrors is false, and the JSON is kept
        /// exactly as received.
        /// </summary>
        internal DrawerInOutResult(DrawerInOutEvent Event, string JSON)
        {
            this.drawerinoutevent = Event;
            this.errors = null;

            this.json = JSON;
        }

        /// <summary>
        /// Each read returns a new DrawerInOutEvent constructed from the stored one, not the stored
        /// instance itself.
        /// </summary>
        public DrawerInOutEvent Event { get { return new DrawerInOutEvent(this.drawerinoutevent); } }
        public bool HasErrors { get { return (null != this.errors); } }
        public Error[] Errors { get { return this.errors; } }

        /// <summary>
        /// A null event or errors only match null. Errors are compared element by element with
        /// SequenceEqual. The JSON text plays no part.
        /// </summary>
        public override bool Equals(object obj)
        {
            DrawerInOutResult o = obj as DrawerInOutResult;
            if (null == o) return false;

            if (((null != this.drawerinoutevent) && (!this.drawerinoutevent.Equals(o.drawerinoutevent))) || ((null == this.drawerinoutevent) && (null != o.drawerinoutevent)))
                return false;

            if (((null != this.errors) && (null == o.errors || !this.errors.SequenceEqual(o.errors))) || ((null == this.errors) && (null != o.errors)))
                return false;

            return true;
        }

        /// <summary>
        /// Combines the ToString text of the event and of each error, the same members Equals
        /// compares.
        /// </summary>
        public override int GetHashCode()
        {
            StringBuilder builder = new StringBuilder();

            if (null != this.drawerinoutevent) builder.Append(this.drawerinoutevent.ToString());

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
        /// With Formatted true, the stored JSON is passed through Formatter.Format; otherwise it is
        /// returned unchanged.
        /// </summary>
        public string ToString(bool Formatted)
        {
            if (!Formatted)
                return ToString();

            return FDM.JSON.Formatter.Format(ToString());
        }
    }
}

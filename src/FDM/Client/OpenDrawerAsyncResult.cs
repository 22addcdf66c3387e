/*
 * Runs one open-drawer request asynchronously on top of AsyncResultBase and turns its reply into
 * an OpenDrawerResult. The constructor encodes the event's DTO and sends it at once. The base then
 * calls one of the ProcessReply overloads, and callers read the outcome through
 * GetOpenDrawerResult.
 */
using System;
using System.Net;
using System.Text;

namespace FDM.Client
{
    internal sealed class OpenDrawerAsyncResult : AsyncResultBase
    {
        private OpenDrawerEvent opendrawerevent;
        private OpenDrawerResult result;

        internal OpenDrawerAsyncResult(
            FDMClient Owner,
            OpenDrawerEvent Event,
            AsyncCallback Callback,
            object State,
            string Salt)
            :
            base(Owner, Callback, State, Salt)
        {
            this.opendrawerevent = Event;

            DTO.OpenDrawerDTO dto = this.opendrawerevent.GetOpenDrawerDTO();
            string json = JSON.Encoder.Encode(dto);
            // The request is sent from inside the constructor, so opendrawerevent must be assigned
            // before this call.
            this.SendRequest("/client/OpenDrawer", json, this.opendrawerevent.POSSerialNumber, this.opendrawerevent.TerminalId);
        }

        protected override bool ProcessReply(string ServerVersion, HttpStatusCode Status, string JSON)
        {
            // Only statuses 200 and 201 produce a result; any other status returns false and
            // leaves result unset.
            switch (Status)
            {
                case HttpStatusCode.OK:
                case HttpStatusCode.Created:
                    this.result = new OpenDrawerResult(this.opendrawerevent, JSON);
                    return true;
            }
            return false;
        }

        protected override bool ProcessReply(string ServerVersion, HttpStatusCode Status, DTO.RestErrorReplyDTO Reply)
        {
            this.result = new OpenDrawerResult(this.opendrawerevent, Reply);
            return true;
        }


        /// <summary>
        /// If innerException is set, it is rethrown wrapped in OpenDrawerException. Otherwise
        /// result is returned, which is null if neither ProcessReply overload stored one.
        /// </summary>
        internal OpenDrawerResult GetOpenDrawerResult()
        {
            if (null != this.innerException)
            {
                throw new OpenDrawerException(this.innerException);
            }

            return this.result;
        }

    }
}

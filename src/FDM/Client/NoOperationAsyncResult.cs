/*
 * Runs one NOP request for a NoOperationEvent on top of AsyncResultBase and turns the server's
 * answer into a NoOperationResult. The constructor sends the request at once, the ProcessReply
 * overrides store the result, and GetNoOperationResult hands it back or throws.
 */
using System;
using System.Net;

using FDM.DTO;

namespace FDM.Client
{
    internal sealed class NoOperationAsyncResult : AsyncResultBase
    {
        private NoOperationEvent nopevent;
        private NoOperationResult result;

        internal NoOperationAsyncResult(FDMClient Owner, NoOperationEvent Event, AsyncCallback Callback, Object State, String Salt) : base(Owner, Callback, State, Salt)
        {
            // The event is stored before SendRequest because both ProcessReply overrides build
            // their result from it.
            this.nopevent = Event;

            NoOperationDTO dto = this.nopevent.GetNoOperationDTO();
            String jsonstring = FDM.JSON.Encoder.Encode(dto);

            SendRequest("/client/NOP", jsonstring, nopevent.POSSerialNumber, nopevent.TerminalId);
        }

        override protected bool ProcessReply(String ServerVersion, HttpStatusCode Status, String JSON)
        {
            switch (Status)
            {
                case HttpStatusCode.OK:
                case HttpStatusCode.Created:
                    var dto = FDM.JSON.Decoder.DecodeRestNoOperationReplyDTO(JSON);
                    this.result = new NoOperationResult(ServerVersion, this.nopevent, dto);
                    return true;
            }
            // Any status other than 200 or 201 stores nothing and returns false.
            return false;
        }

        override protected bool ProcessReply(String ServerVersion, HttpStatusCode Status, RestErrorReplyDTO Reply)
        {
            // An error reply is wrapped into a result as well, and this override always reports it
            // as handled.
            this.result = new NoOperationResult(ServerVersion, this.nopevent, Reply);
            return true;
        }

        internal NoOperationResult GetNoOperationResult()
        {
            if (this.innerException != null)
            {
                throw new NoOperationException(innerException);
            }

            // Stays null unless one of the ProcessReply overrides stored a result.
            return this.result;
        }
    }
}

/*
 * Tracks one asynchronous signing request to the server, for either a PosEvent or a
 * ClockOnOffEvent. Each constructor encodes its event's DTO to JSON and sends it at once through
 * the base class's SendRequest, to "/client/HashAndSign" or "/client/ClockOnOff". When a reply is
 * handled, the ProcessReply overrides check which event field is set to decide how to build the
 * PosEventSignResult. GetSignResult later returns that result, or throws if the base class
 * recorded an exception.
 */
using System;
using FDM.DTO;
using FDM.JSON;

namespace FDM.Client
{
    /// <summary>
    /// An IAsyncResult implementation.
    /// </summary>
    /// <remarks>
    /// This IAsyncResult implementation keeps track of the result of the
    /// hash and sign request. Either a success of failure.
    /// </remarks>
    /// <seealso cref="FDM.DTO.RestErrorReplyDTO"/>
    /// <seealso cref="FDM.DTO.RestHashAndSignReplyDTO"/>
    internal class HashAndSignAsyncResult : AsyncResultBase
    {
        /// <summary>
        /// Only the constructor that ran sets its event field; ProcessReply branches on whether
        /// posevent is null.
        /// </summary>
        private PosEvent posevent;
        private ClockOnOffEvent clockevent;
        /// <summary>
        /// Set by either ProcessReply overload; it stays null if neither produced a result.
        /// </summary>
        private PosEventSignResult result;

        internal HashAndSignAsyncResult(FDMClient Owner, PosEvent Event, AsyncCallback Callback, object State, string Salt)
            : base(Owner, Callback, State, Salt)
        {
            // posevent is assigned before SendRequest because ProcessReply reads it once the reply
            // is handled.
            posevent = Event;
            HashAndSignDTO dto = posevent.GetHashAndSignDTO();
            string _json = FDM.JSON.Encoder.Encode(dto);

            SendRequest("/client/HashAndSign", _json, posevent.POSSerialNumber, posevent.TerminalId);
        }

        internal HashAndSignAsyncResult(FDMClient Owner, ClockOnOffEvent Event, AsyncCallback Callback, object State, string Salt)
            : base(Owner, Callback, State, Salt)
        {
            clockevent = Event;

            ClockOnOffDTO dto = clockevent.GetClockOnOffDTO();
            string _json = FDM.JSON.Encoder.Encode(dto);

            SendRequest("/client/ClockOnOff", _json, clockevent.POSSerialNumber, clockevent.TerminalId);
        }

        protected override bool ProcessReply(string ServerVersion, System.Net.HttpStatusCode Status, string JSON)
        {
            switch (Status)
            {
                // Only 200 and 201 count as success. The flag passed on is true only for 200 OK,
                // so a 201 Created reply gives false.
                case System.Net.HttpStatusCode.OK:
                case System.Net.HttpStatusCode.Created:
                    if (null != posevent)
                    {
                        RestHashAndSignReplyDTO hsrdto = FDM.JSON.Decoder.DecodeRestHashAndSignReplyDTO(JSON);
                        result = new PosEventSignResult(posevent, hsrdto, (System.Net.HttpStatusCode.OK == Status));
                    }
                    else
                    {
                        RestClockOnOffReplyDTO hsrdto = FDM.JSON.Decoder.DecodeRestClockOnOffReplyDTO(JSON);
                        result = new PosEventSignResult(clockevent, hsrdto, (System.Net.HttpStatusCode.OK == Status));
                    }
                    return true;
            }
            // Any other status returns false and leaves result unset.
            return false;
        }

        /// <summary>
        /// An error reply still produces a result object built from the RestErrorReplyDTO, so
        /// callers receive it from GetSignResult rather than as an exception.
        /// </summary>
        protected override bool ProcessReply(string ServerVersion, System.Net.HttpStatusCode Status, RestErrorReplyDTO Reply)
        {
            if (null != posevent)
            {
                result = new PosEventSignResult(posevent, Reply);
            }
            else
            {
                result = new PosEventSignResult(clockevent, Reply);
            }
            return true;
        }

        internal PosEventSignResult GetSignResult()
        {
            // An exception recorded in the base class takes precedence and is thrown wrapped in
            // HashAndSignException. Otherwise result is returned, and it may be null.
            if (null != innerException)
                throw new HashAndSignException(innerException);

            return result;
        }

        #region IAsyncResult Members
        /// <summary>
        /// These overrides only defer to the base class.
        /// </summary>
        public override object AsyncState
        {
            get
            {
                return base.AsyncState;
            }
        }

        public override bool IsCompleted
        {
            get
            {
                return base.IsCompleted;
            }
        }

        public override bool CompletedSynchronously
        {
            get
            {
                return base.CompletedSynchronously;
            }
        }
        #endregion
    }
}

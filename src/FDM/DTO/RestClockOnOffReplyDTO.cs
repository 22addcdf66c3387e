/*
 * The decoded form of the server's reply to a clock on/off request, holding a status flag and the
 * ClockedOnOffDTO payload. HashAndSignAsyncResult builds it through the JSON decoder.
 */
using System;
using System.Text;
using FDM.JSON;

namespace FDM.DTO
{
    /// <summary>
    /// A REST clock on/off reply DTO.
    /// </summary>
    /// <seealso cref="RestErrorReplyDTO"/>
    /// <seealso cref="RestRedirectDTO"/>
    /// <seealso cref="ClockOnOffDTO"/>
    internal class RestClockOnOffReplyDTO : DTO
    {
        public bool ResponseStatus { get; set; }
        public ClockedOnOffDTO Data { get; set; }

        public override bool Equals(object obj)
        {
            return Equals(obj as RestClockOnOffReplyDTO);
        }

        public bool Equals(RestClockOnOffReplyDTO dto)
        {
            if (null == dto)
                return false;

            if (object.ReferenceEquals(this, dto))
                return true;

            // Data is compared with object.Equals, so two null payloads match; otherwise
            // ClockedOnOffDTO's own Equals decides.
            return (object.Equals(ResponseStatus, dto.ResponseStatus) &&
                    object.Equals(Data, dto.Data));
        }

        public override int GetHashCode()
        {
            return FDM.JSON.Encoder.Encode(this).GetHashCode();
        }
    }
}

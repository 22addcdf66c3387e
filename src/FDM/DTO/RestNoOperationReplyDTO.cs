/*
 * Holds a reply to a no-operation request: a status flag and state data. Equality compares both,
 * and the hash code comes from the JSON encoding.
 */
using System;
using System.Text;

using FDM.DTO;
using FDM.JSON;

namespace FDM.DTO
{
    internal class RestNoOperationReplyDTO : DTO
    {
        override public bool Equals(object obj)
        {
            return this.Equals(obj as RestNoOperationReplyDTO);
        }

        public bool Equals(RestNoOperationReplyDTO dto)
        {
            if (null == dto) return false;
            if (object.ReferenceEquals(this, dto)) return true;

            // Data is compared with object.Equals, so NoOperationStateDTO's own Equals decides,
            // and two null Data values match.
            return object.Equals(this.ResponseStatus, dto.ResponseStatus) && object.Equals(this.Data, dto.Data);
        }

        override public int GetHashCode()
        {
            return FDM.JSON.Encoder.Encode(this).GetHashCode();
        }

        public bool ResponseStatus { get; set; }
        public NoOperationStateDTO Data { get; set; }
    }
}

using System;
using System.Text;

namespace FDM.DTO
{
    /// <summary>
    /// Hash and sign response message; pos event clocking in/out or receipt according to FDM 3.0 protocol
    /// </summary>
    internal class RestHashAndSignReplyDTO : DTO
    {
        public bool ResponseStatus { get; set; }

        public HashedAndSignedDTO Data { get; set; }

        /// <summary>
        /// DTO equality test
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public override bool Equals(Object obj)
        {
            // Non-matching types become null via `as` and compare unequal.
            return this.Equals(obj as RestHashAndSignReplyDTO);
        }

        /// <summary>
        /// DTO equality test
        /// </summary>
        /// <param name="dto"></param>
        /// <returns></returns>
        public bool Equals(RestHashAndSignReplyDTO dto)
        {
            // Casting to object makes this a plain reference null check.
            if ((object)dto == null) return false;
            if (object.ReferenceEquals(this, dto)) return true;

            // Data equality rests on HashedAndSignedDTO.Equals; two null Data values count as
            // equal.
            return object.Equals(this.ResponseStatus, dto.ResponseStatus)
                   && object.Equals(this.Data, dto.Data);
        }

        /// <summary>
        /// DTO hash code (not a good one)
        /// </summary>
        /// <returns></returns>
        public override int GetHashCode()
        {
            // Re-encodes the whole reply to JSON on each call.
            return FDM.JSON.Encoder.Encode(this).GetHashCode();
        }
    }
}

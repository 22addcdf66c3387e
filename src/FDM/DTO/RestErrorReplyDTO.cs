using System;
using System.Text;

namespace FDM.DTO
{
    /// <summary>
    /// Error reply DTO
    /// </summary>
    internal class RestErrorReplyDTO : DTO
    {
        /// <summary>
        /// DTO equality test
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public override bool Equals(Object obj)
        {
            // Any other type becomes null through `as` and so compares unequal.
            return this.Equals(obj as RestErrorReplyDTO);
        }

        /// <summary>
        /// DTO equality test
        /// </summary>
        /// <param name="dto"></param>
        /// <returns></returns>
        public bool Equals(RestErrorReplyDTO dto)
        {
            if ((object)dto == null) return false;
            if (Object.ReferenceEquals(this, dto)) return true;

            // Errors equality is whatever RestErrorListDTO.Equals decides; two null lists count as
            // equal.
            return object.Equals(this.ResponseStatus, dto.ResponseStatus)
                && object.Equals(this.Errors, dto.Errors);
        }

        /// <summary>
        /// Equality hash
        /// </summary>
        /// <returns></returns>
        public override int GetHashCode()
        {
            // Re-encodes the whole DTO, including Errors, on each call.
            return FDM.JSON.Encoder.Encode(this).GetHashCode();
        }

        public bool ResponseStatus { get; set; }

        public RestErrorListDTO Errors { get; set; }
    }
}

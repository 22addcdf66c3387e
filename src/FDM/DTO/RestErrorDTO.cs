using System;
using System.Text;

namespace FDM.DTO
{
    /// <summary>
    /// Error container; REST error message according to FDM 3.0 protocol
    /// </summary>
    internal class RestErrorDTO : DTO
    {
        /// <summary>
        /// error message
        /// </summary>
        public string Message { get; set; }

        /// <summary>
        /// error code
        /// </summary>
        public int Code { get; set; }

        /// <summary>
        /// DTO equality test
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public override bool Equals(Object obj)
        {
            // Any other type becomes null through `as` and so compares unequal.
            return this.Equals(obj as RestErrorDTO);
        }

        /// <summary>
        /// DTO equality test
        /// </summary>
        /// <param name="dto"></param>
        /// <returns></returns>
        public bool Equals(RestErrorDTO dto)
        {
            // Casting to object makes this a plain reference null check.
            if ((object)dto == null) return false;
            if (object.ReferenceEquals(this, dto)) return true;

            // object.Equals counts two null messages as equal.
            return object.Equals(this.Message, dto.Message)
                   && object.Equals(this.Code, dto.Code);
        }

        /// <summary>
        /// DTO hash code (not a good one)
        /// </summary>
        /// <returns></returns>
        public override int GetHashCode()
        {
            // Re-encodes the whole DTO to JSON on each call.
            return FDM.JSON.Encoder.Encode(this).GetHashCode();
        }
    }
}

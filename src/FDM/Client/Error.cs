using System;
using FDM.JSON;
using FDM.DTO;
using FDM.Client.COMInterface;

namespace FDM.Client
{
    /// <summary>
    /// errors
    /// </summary>
    [System.Runtime.InteropServices.Guid("6E10D7F7-4548-44D4-A530-C2E90149FCF8")]
    [System.Runtime.InteropServices.ComVisible(true)]
    [System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.None)]
    [System.Runtime.InteropServices.ProgId("FDM.Client.Error")]
    public sealed class Error : IError
    {
        /// <summary>
        /// This field is never null after construction, so the getters below need no check.
        /// </summary>
        private RestErrorDTO error = null;

        /// <summary>
        /// internal constructor (!)
        /// </summary>
        /// <param name="E"></param>
        internal Error(RestErrorDTO E)
        {
            // A null DTO yields an initialised empty one rather than a null field.
            error = E == null ? DTOHelper.Init(new RestErrorDTO()) : DTOHelper.Clone(E);
        }

        /// <summary>
        /// error code
        /// </summary>
        public int ErrorCode
        {
            get { return error.Code; }
        }

        /// <summary>
        /// error message
        /// </summary>
        public string ErrorMessage
        {
            get { return error.Message; }
        }

        /// <summary>
        /// DTO equality test
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public override bool Equals(Object obj)
        {
            Error instance = obj as Error;
            if (instance == null) return false;
            // Equality is decided by DTO content, not by reference.
            return DTOHelper.Equals(this.error, instance.error);
        }

        /// <summary>
        /// DTO hash code (not a good one)
        /// </summary>
        /// <returns></returns>
        public override int GetHashCode()
        {
            // This stays consistent with Equals only while DTOs that DTOHelper.Equals treats as
            // equal also encode to the same JSON.
            return FDM.JSON.Encoder.Encode(this.error).GetHashCode();
        }

        /// <summary>
        /// string representation (in JSON)
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            return FDM.JSON.Encoder.Encode(this.error);
        }

        /// <summary>
        /// string representation (in JSON)
        /// </summary>
        /// <returns></returns>
        public string ToString(bool Formatted)
        {
            if (!Formatted) return ToString();
            // Formatted output reformats the same JSON that ToString() returns.
            return Formatter.Format(ToString());
        }
    }
}

/*
 * Carries the fields of a clock on/off request; HashAndSignAsyncResult JSON-encodes it and posts
 * it to the server. Equality compares every property by value. The hash comes from the JSON
 * encoding, so objects that compare equal are expected to encode the same way.
 */
using System;
using System.Text;
using FDM;
using FDM.JSON;

namespace FDM.DTO
{
    /// <summary>
    /// Sign the hash code of an Event.
    /// </summary>
    /// <remarks>
    /// This class is used to send a hash and sign reuqest to the FDM Server.
    /// </remarks>
    internal class ClockOnOffDTO : DTO
    {
        public string POSSerialNumber { get; set; }
        public string TerminalId { get; set; }
        public string TerminalName { get; set; }
        public int TransactionNumber { get; set; }
        public DateTime TransactionDateTime { get; set; }
        public long OperatorId { get; set; }
        public string OperatorName { get; set; }
        public string ClockingType { get; set; }
        public float VatRateA { get; set; }
        public float VatRateB { get; set; }
        public float VatRateC { get; set; }
        public float VatRateD { get; set; }

        public override bool Equals(object obj)
        {
            // Routes to the typed overload; an argument that is not a ClockOnOffDTO becomes null
            // and compares unequal.
            return Equals(obj as ClockOnOffDTO);
        }

        public bool Equals(ClockOnOffDTO dto)
        {
            if (null == dto)
                return false;

            // The same instance skips the field-by-field comparison.
            if (object.ReferenceEquals(this, dto))
                return true;

            // object.Equals copes with null strings on either side. For the float rates, NaN
            // counts as equal to NaN here, unlike with ==. DateTime equality compares ticks and
            // ignores Kind.
            return (
                    (object.Equals(POSSerialNumber, dto.POSSerialNumber) &&
                    object.Equals(TerminalId, dto.TerminalId) &&
                    object.Equals(TerminalName, dto.TerminalName) &&
                    object.Equals(TransactionNumber, dto.TransactionNumber) &&
                    object.Equals(TransactionDateTime, dto.TransactionDateTime) &&
                    object.Equals(OperatorId, dto.OperatorId) &&
                    object.Equals(OperatorName, dto.OperatorName) &&
                    object.Equals(ClockingType, dto.ClockingType) &&
                    object.Equals(VatRateA, dto.VatRateA) &&
                    object.Equals(VatRateB, dto.VatRateB) &&
                    object.Equals(VatRateC, dto.VatRateC) &&
                    object.Equals(VatRateD, dto.VatRateD))
                );
        }

        public override int GetHashCode()
        {
            // The hash is taken from the whole object encoded as JSON.
            return FDM.JSON.Encoder.Encode(this).GetHashCode();
        }
    }
}

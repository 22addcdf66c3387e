/*
 * Holds one drawer in/out movement: POS and terminal identity, operator, drawer, payment type,
 * amounts in local and foreign currency, and an overwrite flag. Equality compares every property,
 * and the hash code comes from the JSON encoding.
 */
using System;
using System.Text;

namespace FDM.DTO
{
    using FDM.JSON;

    internal class DrawerInOutDTO : DTO
    {
        override public bool Equals(object obj)
        {
            return this.Equals(obj as DrawerInOutDTO);
        }

        /// <summary>
        /// Compares all 14 properties; a new property must be added here to take part in equality.
        /// TerminalDateTime uses DateTime equality, which compares ticks only, so values that
        /// differ only in Kind are equal.
        /// </summary>
        public bool Equals(DrawerInOutDTO dto)
        {
            if (null == dto) return false;
            if (object.ReferenceEquals(this, dto)) return true;

            return object.Equals(this.POSSerialNumber, dto.POSSerialNumber)
                && object.Equals(this.TerminalId, dto.TerminalId) && object.Equals(this.TerminalName, dto.TerminalName) && object.Equals(this.TerminalDateTime, dto.TerminalDateTime)
                && object.Equals(this.OperatorId, dto.OperatorId) && object.Equals(this.OperatorName, dto.OperatorName)
                && object.Equals(this.DrawerId, dto.DrawerId) && object.Equals(this.DrawerName, dto.DrawerName)
                && object.Equals(this.PaymentId, dto.PaymentId) && object.Equals(this.PaymentName, dto.PaymentName)
                && object.Equals(this.Amount, dto.Amount) && object.Equals(this.ForeignCurrencyAmount, dto.ForeignCurrencyAmount)
                && object.Equals(this.ForeignCurrencyISO, dto.ForeignCurrencyISO)
                && object.Equals(this.IsOverwrite, dto.IsOverwrite);
        }

        /// <summary>
        /// Encoder resolves to FDM.JSON.Encoder through the using inside the namespace.
        /// </summary>
        override public int GetHashCode()
        {
            return Encoder.Encode(this).GetHashCode();
        }

        public string POSSerialNumber { get; set; }        

        public string TerminalId { get; set; }
        public string TerminalName { get; set; }
        public DateTime TerminalDateTime { get; set; }

        public long OperatorId { get; set; }
        public string OperatorName { get; set; }        

        public string DrawerId { get; set; }
        public string DrawerName { get; set; }

        public string PaymentId { get; set; }
        public string PaymentName { get; set; }

        public decimal Amount { get; set; }
        public decimal ForeignCurrencyAmount { get; set; }
        public string ForeignCurrencyISO { get; set; }

        public bool IsOverwrite { get; set; }
    }
}

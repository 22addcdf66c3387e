/*
 * Holds one VAT split line: rate id, rate, taxable amount, VAT amount and a used flag. Equality
 * covers all five, and the hash code comes from the JSON encoding.
 */
using System;
using System.Text;

namespace FDM.DTO
{
    internal class VatSplitLineDTO : DTO
    {
        override public bool Equals(object obj)
        {
            return this.Equals(obj as VatSplitLineDTO);
        }

        /// <summary>
        /// Returns false for null and true for the same reference. VatRate is a float and must
        /// match exactly; the decimal amounts compare by numeric value.
        /// </summary>
        public bool Equals(VatSplitLineDTO dto)
        {
            if (null == dto) return false;
            if (object.ReferenceEquals(this, dto)) return true;

            return object.Equals(this.VatRateId, dto.VatRateId) && object.Equals(this.VatRate, dto.VatRate)
                && object.Equals(this.TaxableAmount, dto.TaxableAmount) && object.Equals(this.VatAmount, dto.VatAmount)
                && object.Equals(this.Used, dto.Used);
        }

        override public int GetHashCode()
        {
            return FDM.JSON.Encoder.Encode(this).GetHashCode();
        }

        public string VatRateId { get; set; }
        public float VatRate { get; set; }
        public decimal TaxableAmount { get; set; }
        public decimal VatAmount { get; set; }
        public Boolean Used { get; set; }
    }
}

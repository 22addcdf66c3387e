/*
 * Holds one discount line with value equality over all five properties. Its hash code is taken
 * from the text produced by Encoder.Encode.
 */
using System;
using System.Text;

namespace FDM.DTO
{
    internal class DiscountLineDTO : DTO
    {
        public string DiscountId { get; set; }
        public string DiscountName { get; set; }
        public string DiscountType { get; set; }
        public int DiscountGrouping { get; set; }
        public decimal DiscountAmount { get; set; }

        override public bool Equals(object obj)
        {
            return this.Equals(obj as DiscountLineDTO);
        }

        /// <summary>
        /// Returns false for null and true for the same reference. Otherwise every property is
        /// compared with object.Equals, so two null strings count as equal.
        /// </summary>
        public bool Equals(DiscountLineDTO dto)
        {
            if (null == dto) return false;
            if (object.ReferenceEquals(this, dto)) return true;

            return object.Equals(this.DiscountId, dto.DiscountId) && object.Equals(this.DiscountName, dto.DiscountName)
                && object.Equals(this.DiscountType, dto.DiscountType) && object.Equals(this.DiscountGrouping, dto.DiscountGrouping)
                && object.Equals(this.DiscountAmount, dto.DiscountAmount);
        }

        override public int GetHashCode()
        {
            return FDM.JSON.Encoder.Encode(this).GetHashCode();
        }
    }
}

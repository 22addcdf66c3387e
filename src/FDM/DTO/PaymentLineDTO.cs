/*
 * Holds one payment line: which payment, its type as text, quantity, amount, an optional foreign
 * currency amount with its ISO code, and a reference. Equality compares all eight properties; the
 * hash is that of the JSON encoding.
 */
using System;
using System.Text;
using FDM.JSON;

namespace FDM.DTO
{
	internal class PaymentLineDTO
		: DTO
	{
		public override bool Equals(object obj)
		{
			return Equals(obj as PaymentLineDTO);
		}
		public bool Equals(PaymentLineDTO dto)
		{
			if (null == dto)
				return false;

			if (object.ReferenceEquals(this,dto))
				return true;

			return (object.Equals(this.PaymentId,dto.PaymentId) &&
					object.Equals(this.PaymentName,dto.PaymentName) &&
					object.Equals(this.PaymentType,dto.PaymentType) &&
					object.Equals(this.Quantity,dto.Quantity) &&
					object.Equals(this.PayAmount,dto.PayAmount) &&
					object.Equals(this.ForeignCurrencyAmount,dto.ForeignCurrencyAmount) &&
					object.Equals(this.ForeignCurrencyISO,dto.ForeignCurrencyISO) &&
					object.Equals(this.Reference,dto.Reference));
		}
		public override int GetHashCode()
		{
			return FDM.JSON.Encoder.Encode(this).GetHashCode();
		}


		public string PaymentId
		{
			get;
			set;
		}
		public string PaymentName
		{
			get;
			set;
		}
		/// <summary>
		/// Free text here; PaymentType.Convert can map it to the enum, giving Unknown for
		/// unrecognised codes.
		/// </summary>
		public string PaymentType
		{
			get;
			set;
		}
		public int Quantity
		{
			get;
			set;
		}
		/// <summary>
		/// decimal equality ignores trailing zeros, so 1.0 and 1.00 count as equal.
		/// </summary>
		public decimal PayAmount
		{
			get;
			set;
		}
		public decimal ForeignCurrencyAmount
		{
			get;
			set;
		}
		public string ForeignCurrencyISO
		{
			get;
			set;
		}
		public string Reference
		{
			get;
			set;
		}
	}
}

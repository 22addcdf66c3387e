/*
 * Carries one transaction's data: terminal, operator, drawer, four VAT rates, product and payment
 * line lists, a reference and flags such as training mode and refund. Equals compares all
 * twenty-two properties in turn, and GetHashCode hashes the object's JSON encoding.
 */
using System;
using System.Text;
using FDM.JSON;

namespace FDM.DTO
{
	internal class HashAndSignDTO
		: DTO
	{
		public override bool Equals(object obj)
		{
			return Equals(obj as HashAndSignDTO);
		}
		public bool Equals(HashAndSignDTO dto)
		{
			if (null == dto)
				return false;

			if (object.ReferenceEquals(this,dto))
				return true;

			// object.Equals treats two nulls as equal, and ProductLines and PaymentLines compare
			// through their list type's own Equals.
			return (object.Equals(POSSerialNumber,dto.POSSerialNumber) &&
					object.Equals(TerminalId,dto.TerminalId) &&
					object.Equals(TerminalName,dto.TerminalName) &&
					object.Equals(OperatorId,dto.OperatorId) &&
					object.Equals(OperatorName,dto.OperatorName) &&
					object.Equals(TransactionNumber,dto.TransactionNumber) &&
					object.Equals(TransactionDateTime,dto.TransactionDateTime) &&
					object.Equals(InvoiceNumber,dto.InvoiceNumber) &&
					object.Equals(IsSimplifiedReceipt,dto.IsSimplifiedReceipt) &&
					object.Equals(IsTrainingMode,dto.IsTrainingMode) &&
					object.Equals(IsFinalized,dto.IsFinalized) &&
					object.Equals(IsRefund,dto.IsRefund) &&
					object.Equals(DrawerOpen,dto.DrawerOpen) &&
					object.Equals(DrawerId,dto.DrawerId) &&
					object.Equals(DrawerName,dto.DrawerName) &&
					object.Equals(VatRateA,dto.VatRateA) &&
					object.Equals(VatRateB,dto.VatRateB) &&
					object.Equals(VatRateC,dto.VatRateC) &&
					object.Equals(VatRateD,dto.VatRateD) &&
					object.Equals(ProductLines,dto.ProductLines) &&
					object.Equals(PaymentLines,dto.PaymentLines) &&
					object.Equals(Reference,dto.Reference));
		}
		public override int GetHashCode()
		{
			// Each call encodes the whole object, lines included, so it costs a full
			// serialization; any property change alters the hash, so an instance must not be
			// changed while used as a dictionary key or set member.
			return FDM.JSON.Encoder.Encode(this).GetHashCode();
		}

		public string POSSerialNumber
		{
			get;
			set;
		}
		public string TerminalId
		{
			get;
			set;
		}
		public string TerminalName
		{
			get;
			set;
		}
		public long OperatorId
		{
			get;
			set;
		}
		public string OperatorName
		{
			get;
			set;
		}
		public int TransactionNumber
		{
			get;
			set;
		}
		/// <summary>
		/// DateTime equality compares ticks only, so equal ticks with different Kind values count
		/// as equal.
		/// </summary>
		public DateTime TransactionDateTime
		{
			get;
			set;
		}
		public string InvoiceNumber
		{
			get;
			set;
		}
		public bool IsSimplifiedReceipt
		{
			get;
			set;
		}
		public bool IsTrainingMode
		{
			get;
			set;
		}
		public bool IsFinalized
		{
			get;
			set;
		}
		public bool IsRefund
		{
			get;
			set;
		}
		public bool DrawerOpen
		{
			get;
			set;
		}
		public string DrawerId
		{
			get;
			set;
		}
		public string DrawerName
		{
			get;
			set;
		}
		/// <summary>
		/// VAT rates are float and compared exactly, so values that differ only by rounding are
		/// unequal.
		/// </summary>
		public float VatRateA
		{
			get;
			set;
		}
		public float VatRateB
		{
			get;
			set;
		}
		public float VatRateC
		{
			get;
			set;
		}
		public float VatRateD
		{
			get;
			set;
		}
		public ProductLineListDTO ProductLines
		{
			get;
			set;
		}
		public PaymentLineListDTO PaymentLines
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

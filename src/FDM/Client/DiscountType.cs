/*
 * Converts discount kinds between the DiscountTypes enum and text: output is the upper-case name,
 * or "-" for Unknown; input ignores case, also accepts "1" or "2", and gives Unknown for blank or
 * unrecognised text.
 */
using System;

namespace FDM.Client
{
	internal class DiscountType
	{
		public static bool Compare(DiscountTypes a,string b)
		{
			return a == Convert(b);
		}

		public static string Convert(DiscountTypes Type)
		{
			switch (Type)
			{
			case DiscountTypes.Unknown:
				break;
			case DiscountTypes.ProductDiscount:
				return "PRODUCTDISCOUNT";
			case DiscountTypes.ReceiptDiscount:
				return "RECEIPTDISCOUNT";
			}

			return "-";
		}
		public static DiscountTypes Convert(string Type)
		{
			if (StringHelper.IsNullOrWhiteSpace(Type))
				return DiscountTypes.Unknown;

			switch (Type.ToUpper())
			{
			case "PRODUCTDISCOUNT":
			case "1":
				return DiscountTypes.ProductDiscount;

			case "RECEIPTDISCOUNT":
			case "2":
				return DiscountTypes.ReceiptDiscount;
			}

			return DiscountTypes.Unknown;
		}
	}
}

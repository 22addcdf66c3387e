/*
 * Maps payment kinds between the PaymentTypes enum and text codes. Writing gives the enum's
 * upper-case name, or "-" for Unknown and any value not listed. Reading accepts the name, its
 * number as text from 1 to 14, or one of a few alternate spellings, and gives Unknown for anything
 * else, including blank input. Compare parses the string and checks the result against the enum
 * value.
 */
using System;

namespace FDM.Client
{
	internal class PaymentType
	{
		public static bool Compare(PaymentTypes a,string b)
		{
			return a == Convert(b);
		}

		public static string Convert(PaymentTypes Type)
		{
			switch (Type)
			{
			case PaymentTypes.Unknown:
				break;
			case PaymentTypes.Cash:
				return "CASH";
			case PaymentTypes.CashAutomation:
				return "CASHAUTOMATION";
			case PaymentTypes.ForeignCurrency:
				return "FOREIGNCURRENCY";
			case PaymentTypes.EFT:
				return "EFT";
			case PaymentTypes.Cheque:
				return "CHEQUE";
			case PaymentTypes.Voucher:
				return "VOUCHER";
			case PaymentTypes.LuncheonVoucher:
				return "LUNCHEONVOUCHER";
			case PaymentTypes.SupplierVoucher:
				return "SUPPLIERVOUCHER";
			case PaymentTypes.Coupon:
				return "COUPON";
			case PaymentTypes.CustomerAccount:
				return "CUSTOMERACCOUNT";
			case PaymentTypes.LoyaltyCard:
				return "LOYALTYCARD";
			case PaymentTypes.HotelCredit:
				return "HOTELCREDIT";
			case PaymentTypes.Deposit:
				return "DEPOSIT";
			case PaymentTypes.Other:
				return "OTHER";
			}
		
			return "-";
		}
		public static PaymentTypes Convert(string Type)
		{
			if (StringHelper.IsNullOrWhiteSpace(Type))
				return PaymentTypes.Unknown;

			// ToUpper makes the match case-insensitive; for example "cash" and "1" both give Cash,
			// while " cash" with a leading space gives Unknown.
			switch (Type.ToUpper())
			{
			case "CASH":
			case "1":
				return PaymentTypes.Cash;

			case "CASHAUTOMATION":
			// CASHAUTOMAT here and CHECK below are accepted on input only; writing always gives
			// the long form.
			case "CASHAUTOMAT":
			case "2":
				return PaymentTypes.CashAutomation;

			case "FOREIGNCURRENCY":
			case "3":
				return PaymentTypes.ForeignCurrency;

			case "EFT":
			case "4":
				return PaymentTypes.EFT;

			case "CHEQUE":
			case "CHECK":
			case "5":
				return PaymentTypes.Cheque;

			case "VOUCHER":
			case "6":
				return PaymentTypes.Voucher;

			case "LUNCHEONVOUCHER":
			case "7":
				return PaymentTypes.LuncheonVoucher;

			case "SUPPLIERVOUCHER":
			case "8":
				return PaymentTypes.SupplierVoucher;

			case "COUPON":
			case "9":
				return PaymentTypes.Coupon;

			case "CUSTOMERACCOUNT":
			case "10":
				return PaymentTypes.CustomerAccount;

			case "LOYALTYCARD":
			case "11":
				return PaymentTypes.LoyaltyCard;

			case "HOTELCREDIT":
			case "12":
				return PaymentTypes.HotelCredit;

			case "DEPOSIT":
			case "13":
				return PaymentTypes.Deposit;

			case "OTHER":
			case "14":
				return PaymentTypes.Other;
			}

			return PaymentTypes.Unknown;
		}
	}
}

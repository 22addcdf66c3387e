/*
 * Maps VAT rate categories between the VatRates enum and rate codes. Convert(string) accepts A to
 * D in either case or 1 to 4, and gives Unknown for blank or other text. Convert(VatRates) returns
 * only the letter, or "-" for any other value. Compare converts the string first, so "c" and "3"
 * both match VatRateC, and a blank string matches Unknown.
 */
namespace FDM.Client
{
  internal class VatRate
  {
    internal static readonly float DefaultVatRateA = 21.00F;
    internal static readonly float DefaultVatRateB = 12.00F;
    internal static readonly float DefaultVatRateC = 6.00F;
    internal static readonly float DefaultVatRateD = 0.00F;

    public static bool Compare(VatRates a, string b)
    {
      return a == VatRate.Convert(b);
    }

    public static string Convert(VatRates Rate)
    {
      switch (Rate)
      {
        case VatRates.VatRateA: return "A";
        case VatRates.VatRateB: return "B";
        case VatRates.VatRateC: return "C";
        case VatRates.VatRateD: return "D";
        default: return "-";
      }
    }

    public static VatRates Convert(string Rate)
    {
      if (StringHelper.IsNullOrWhiteSpace(Rate)) return VatRates.Unknown;
      switch (Rate.ToUpper())
      {
        case "A":
        case "1": return VatRates.VatRateA;

        case "B":
        case "2": return VatRates.VatRateB;

        case "C":
        case "3": return VatRates.VatRateC;

        case "D":
        case "4": return VatRates.VatRateD;

        default: return VatRates.Unknown;
      }
    }
  }
}

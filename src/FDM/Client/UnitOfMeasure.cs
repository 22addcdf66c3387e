/*
 * Translates between the UnitOfMeasures enum and short unit codes. Convert(UnitOfMeasures) writes
 * a one- or two-letter code. Convert(string) accepts that code, several spelled-out and
 * abbreviated forms with or without a trailing dot, or a digit from 1 to 9, all in any letter
 * case.
 */
using System;

namespace FDM.Client
{
    internal class UnitOfMeasure
    {
        public static string Convert(UnitOfMeasures Unit)
        {
            // Unknown and any unlisted value both give "-".
            switch (Unit)
            {
                case UnitOfMeasures.Unknown:
                    return "-";
                case UnitOfMeasures.Piece:
                    return "P";
                case UnitOfMeasures.Kilogram:
                    return "K";
                case UnitOfMeasures.Gram:
                    return "G";
                case UnitOfMeasures.Liter:
                    return "L";
                case UnitOfMeasures.Centiliter:
                    return "CL";
                case UnitOfMeasures.Milliliter:
                    return "ML";
                case UnitOfMeasures.Meter:
                    return "M";
                case UnitOfMeasures.Centimeter:
                    return "CM";
                case UnitOfMeasures.Millimeter:
                    return "MM";
            }
            return "-";
        }

        public static UnitOfMeasures Convert(string Unit)
        {
            // Null or blank input defaults to Piece, not Unknown, unlike EventType.Convert.
            if (StringHelper.IsNullOrWhiteSpace(Unit))
                return UnitOfMeasures.Piece;
            // Matching uses the upper-cased text without trimming, so " kg" with a leading space
            // falls through to Unknown.
            switch (Unit.ToUpper())
            {
                case "P":
                case "PIECE":
                case "PIECES":
                case "PCS":
                case "STUK":
                case "STUKS":
                case "ST":
                case "ST.":
                // Digits pick units by position, for example "2" gives Kilogram and "9" gives
                // Millimeter.
                case "1":
                    return UnitOfMeasures.Piece;
                case "K":
                case "KILO":
                case "KILOGRAM":
                case "KG":
                case "KG.":
                case "2":
                    return UnitOfMeasures.Kilogram;
                case "G":
                case "GR":
                case "GR.":
                case "GRAM":
                case "3":
                    return UnitOfMeasures.Gram;
                case "L":
                case "L.":
                case "LT":
                case "LITER":
                case "4":
                    return UnitOfMeasures.Liter;
                case "CL":
                case "CL.":
                case "CENTILITER":
                case "5":
                    return UnitOfMeasures.Centiliter;
                case "ML":
                case "ML.":
                case "MILLILITER":
                case "6":
                    return UnitOfMeasures.Milliliter;
                case "M":
                case "M.":
                case "METER":
                case "7":
                    return UnitOfMeasures.Meter;
                case "CM":
                case "CM.":
                case "CENTIMETER":
                case "8":
                    return UnitOfMeasures.Centimeter;
                case "MM":
                case "MM.":
                case "MILLIMETER":
                case "9":
                    return UnitOfMeasures.Millimeter;
            }
            // Anything else gives Unknown, including the "-" that Convert(Unknown) produces.
            return UnitOfMeasures.Unknown;
        }
    }
}

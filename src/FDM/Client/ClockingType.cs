/*
 * Maps clocking types between the ClockingTypes enum and text: one direction writes a single
 * canonical word per value, while the other accepts a set of aliases. Compare and Validate are
 * built on these conversions. Text that matches no alias becomes Unknown, which Validate rejects.
 */
using System;

namespace FDM.Client
{
    class ClockingType
    {
        /// <summary>
        /// Conveniency to compare clocking type
        /// </summary>
        /// <param name="a"></param>
        /// <param name="b"></param>
        /// <returns></returns>
        public static bool Compare(ClockingTypes a, string b)
        {
            // The comparison is made after parsing b, so Compare(ClockOn, "in") is true, and
            // Compare(Unknown, "xyz") is also true because unmatched text parses to Unknown.
            return a == Convert(b);
        }

        /// <summary>
        /// convert enum to string
        /// </summary>
        /// <param name="Type"></param>
        /// <returns></returns>
        public static string Convert(ClockingTypes Type)
        {
            // The output round-trips through Convert(string): "CLOCKON" and "CLOCKOFF" are among
            // its aliases, and "-" falls to its default, giving Unknown.
            switch( Type )
            {
                case ClockingTypes.ClockOn:
                    return "CLOCKON";
                case ClockingTypes.ClockOff:
                    return "CLOCKOFF";
                case ClockingTypes.Unknown:
                default:
                    return "-";
            }
        }

        /// <summary>
        /// convert string to enum
        /// </summary>
        /// <param name="Type"></param>
        /// <returns></returns>
        public static ClockingTypes Convert(string Type)
        {
            if (Type.IsNullOrWhiteSpace()) return ClockingTypes.Unknown;
            // Upper-casing makes matching case-insensitive, so "clockin" and "Work In" both reach
            // the ClockOn cases; "1" and "2" are numeric aliases.
            switch (Type.ToUpper())
            {
                case "CLOCKON":
                case "CLOCKIN":
                case "IN":
                case "ON":
                case "WORK IN":
                case "ARBEID IN":
                case "TRAVAIL IN":
                case "ARBEIT IN":
                case "1":
                    return ClockingTypes.ClockOn;
                case "CLOCKOFF":
                case "CLOCKOUT":
                case "OUT":
                case "OFF":
                case "WORK OUT":
                case "ARBEID UIT":
                case "TRAVAIL OUT":
                case "ARBEIT OUT":
                case "2":
                    return ClockingTypes.ClockOff;
                default:
                    return ClockingTypes.Unknown;
            }
        }
        
        /// <summary>
        /// enum validator
        /// </summary>
        /// <param name="Type"></param>
        /// <returns></returns>
        public static bool Validate(ClockingTypes Type)
        {
            // Only the two concrete clocking directions pass; Unknown and any value outside the
            // enum fail.
            switch( Type )
            {
                case ClockingTypes.ClockOn:
                    return true;
                case ClockingTypes.ClockOff:
                    return true;
                case ClockingTypes.Unknown:
                default:
                    return false;
            }
        }
    }
}

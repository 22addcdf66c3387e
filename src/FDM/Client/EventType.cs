/*
 * Maps between the EventTypes enum and its two-letter codes. Convert(EventTypes) writes the code.
 * Convert(string) reads either the code in any letter case or a digit from 1 to 6, and Compare
 * uses it to check a string against an enum value.
 */
using System;

namespace FDM.Client
{
    internal class EventType
    {
        public static bool Compare(EventTypes a, string b)
        {
            return a == Convert(b);
        }

        public static string Convert(EventTypes Type)
        {
            // Unknown and any value outside the listed cases both map to "-".
            switch (Type)
            {
                case EventTypes.Unknown:
                    return "-";
                case EventTypes.NS:
                    return "NS";
                case EventTypes.NR:
                    return "NR";
                case EventTypes.TS:
                    return "TS";
                case EventTypes.TR:
                    return "TR";
                case EventTypes.PS:
                    return "PS";
                case EventTypes.PR:
                    return "PR";
            }
            return "-";
        }

        public static EventTypes Convert(string Type)
        {
            // Null, empty or blank input gives Unknown rather than an error.
            if (StringHelper.IsNullOrWhiteSpace(Type))
                return EventTypes.Unknown;
            // Upper-casing makes "ts", "TS" and "3" all give TS. "-" has no case, so it falls to
            // the default and gives Unknown, matching Convert(Unknown).
            switch (Type.ToUpper())
            {
                case "NS":
                case "1":
                    return EventTypes.NS;
                case "NR":
                case "2":
                    return EventTypes.NR;
                case "TS":
                case "3":
                    return EventTypes.TS;
                case "TR":
                case "4":
                    return EventTypes.TR;
                case "PS":
                case "5":
                    return EventTypes.PS;
                case "PR":
                case "6":
                    return EventTypes.PR;
            }
            return EventTypes.Unknown;
        }
    }
}

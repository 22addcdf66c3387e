/*
 * Static helpers that parse, check and format operator identifiers as 11-digit numbers laid out as
 * yy.mm.dd-nnn.cc. Each string path goes through TryParseSocialSecurityNumber, which strips
 * separators and then applies the modulo-97 check-digit test of ValidateOperatorId(long).
 */
using System;
using System.Runtime.InteropServices;

namespace FDM.Client
{
    [ComVisible(false)]
    public class Operator
    {
        private Operator()
        {
            // intentionally blank
        }

        /// <summary>
        /// Format a valid social security number in yy.mm.dd-nnn.cc as a string.
        /// </summary>
        /// <param name="OperatorId"></param>
        /// <returns></returns>
        public static string FormatOperatorId(string OperatorId)
        {
            long socialSecurityNumber;
            if (!Operator.TryParseSocialSecurityNumber(OperatorId, out socialSecurityNumber))
            {
                return null;
            }
            // Formats with leading zeros, so 12345678958 becomes 12.34.56-789.58.
            return string.Format("{0:00\\.00\\.00\\-000\\.00}", socialSecurityNumber);
        }

        /// <summary>
        /// Format a valid social security number with points and dashes
        /// </summary>
        /// <param name="OperatorId"></param>
        /// <returns></returns>
        public static string FormatOperatorId(long OperatorId)
        {
            if (!Operator.ValidateOperatorId(OperatorId))
            {
                return null;
            }
            return string.Format("{0:00\\.00\\.00\\-000\\.00}", OperatorId);
        }


        /// <summary>
        /// Validate a social security number
        /// </summary>
        /// <param name="OperatorId"></param>
        /// <returns></returns>
        public static bool ValidateOperatorId(string OperatorId)
        {
            long socialSecurityNumber;
            if (!Operator.TryParseSocialSecurityNumber(OperatorId, out socialSecurityNumber))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Splits off the last two digits as the check value: for 12345678958, ssn1 is 123456789
        /// and ssn2 is 58.
        /// </summary>
        public static bool ValidateOperatorId(long OperatorId)
        {
            long ssn1 = OperatorId / 100;
            long ssn2 = OperatorId % 100;

            // Passes when ssn2 equals 97 minus ssn1 mod 97, or that same value computed after
            // adding 2000000000 to ssn1. For example, 123456789 mod 97 is 39 and 97 minus 39 is
            // 58, so 12345678958 passes. Only the check digits are tested, not the digit count.
            if (ssn2 != 97 - ssn1 % 97 && ssn2 != 97 - (2000000000 + ssn1) % 97)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Returns false and leaves SocialSecurityNumber at 0 unless the text holds exactly 11
        /// digits that pass the check.
        /// </summary>
        public static bool TryParseSocialSecurityNumber(string s, out long SocialSecurityNumber)
        {
            SocialSecurityNumber = 0;

            if (null == s)
            {
                return false;
            }

            long number = 0;
            int digits = 0;

            foreach (char c in s.ToCharArray())
            {
                if (Char.IsDigit(c))
                {
                    number = number * 10 + (c - '0');

                    // Stopping at the twelfth digit keeps number to at most 11 digits, so it
                    // cannot overflow a long.
                    if ((++digits) > 11)
                    {
                        return false;
                    }
                }
                else
                {
                    // Dots, dashes, spaces and underscores are skipped as separators, and any
                    // other character rejects the input. So '12.34.56-789.58' parses but '12/34'
                    // does not.
                    if ('.' != c && '-' != c && ' ' != c && '_' != c)
                    {
                        return false;
                    }
                }
            }

            // An empty string, or one with fewer than 11 digits, fails here.
            if (11 != digits || !Operator.ValidateOperatorId(number))
            {
                return false;
            }

            SocialSecurityNumber = number;
            return true;
        }
    }
}

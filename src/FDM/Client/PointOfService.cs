/*
 * Holds the static check for point of service serial numbers, and the private constructor prevents
 * instances. A valid number is exactly 14 ASCII letters or digits and starts with uppercase A or
 * B. For example, "A1234567890123" passes, while a 13-character value, a leading "C" or an
 * embedded space fails.
 */
using System;
using System.Runtime.InteropServices;

namespace FDM.Client
{
    [ComVisible(false)]
    public class PointOfService
    {
        private PointOfService()
        {

        }

        public static bool ValidateSerialNumber(string POSSerialNumber)
        {
            if (StringHelper.IsNullOrWhiteSpace(POSSerialNumber))
            {
                return false;
            }

            if(!POSSerialNumber.StartsWith("A") && !POSSerialNumber.StartsWith("B"))
            {
                return false;
            }

            if (14 != POSSerialNumber.Length)
            {
                return false;
            }

            char c;
            foreach(char x in POSSerialNumber)
            {
                c = x;
                if(('0' <= c && '9' >= c) || ('A' <= c && 'Z' >= c) || ('a' <= c && 'z' >= c))
                {
                    continue;
                }
                return false;
            }

            return true;
        }
    }
}

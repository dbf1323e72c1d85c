/*
 * Small static helpers: storing the database path in Constants, converting text to and from Base64
 * over UTF-8, and the fixed work-order type options.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace TALRIVIA.Common
{
    public static class Functions
    {
        public static void SetConnection(string connection, int isAndroid)
        {
            Constants.DatabasePath = connection;
        }

        /// <summary>
        /// Throws FormatException when the input is not valid Base64; it reverses
        /// EncodePasswordToBase64.
        /// </summary>
        public static string DecodeFrom64(string encoded)
        {
            return Encoding.UTF8.GetString(Convert.FromBase64String(encoded));
        }

        public static string EncodePasswordToBase64(string password)
        {
            return Convert.ToBase64String(Encoding.UTF8.GetBytes(password));
        }

        public static List<string> GetWoTypeOptions()
        {
            return new List<string> { "SCHEDULED", "UNSCHEDULED" };
        }
    }
}

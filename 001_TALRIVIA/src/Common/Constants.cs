/*
 * Constants holds app-wide settings and helpers for the library and the platform apps. The date
 * and time format fields start with fixed defaults, and SetDateTimeFormat may replace some of them
 * from the service-area features that GlobalManager returns. CloseOpenConnection shares
 * EQ2Database's connection and lock, so a caller closes, copies the file, then reopens. GetLine
 * and GetDict convert labour lines to and from "key=value" pairs joined by "|". The remaining
 * helpers convert between hours and seconds, format durations, and build user-facing text.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SQLite;
using TALRIVIA.BL;
using TALRIVIA.DL;
using TALRIVIA.Interface;

namespace TALRIVIA.Common
{
    /// <summary>
    /// Values and helpers shared by the library and the platform apps. The platform start-up sets
    /// DatabasePath (through GlobalManager) and IDevice before any database or web call.
    /// </summary>
    public static class Constants
    {
        /// <summary>
        /// CloseOpenConnection opens the new connection on this path, so it must be set before any
        /// reopen.
        /// </summary>
        public static string DatabasePath;
        public static IInternet IDevice;
        public static int VersionNumber;

        /// <summary>
        /// Page read by Webservice.IsConnenctionFast to measure the connection speed; the
        /// environment variable TALRIVIA_SPEED_TEST_URL points it elsewhere.
        /// </summary>
        public static string SpeedTestURL = Environment.GetEnvironmentVariable("TALRIVIA_SPEED_TEST_URL") ?? "https://www.google.com";

        /// <summary>
        /// SetDateTimeFormat can overwrite DATE_FORMAT, TIME_FORMAT and dateTimeFormatNew, while
        /// hh_mm_TIME_FORMAT and MMMM_DATE_FORMAT always keep these values.
        /// </summary>
        public static string DATE_FORMAT = "MM/dd/yyyy";
        public static string TIME_FORMAT = "hh:mm tt";
        public static string dateTimeFormatNew = "hh:mm tt";
        public static string hh_mm_TIME_FORMAT = "hh:mm tt";
        public static string MMMM_DATE_FORMAT = "MMMM";

        /// <summary>
        /// Keys of the labour line built by GetLine; GetDict returns every one of them.
        /// </summary>
        private static readonly string[] LabourKeys =
        {
            "PREMIUM", "LABORLUMPSUM", "WOCODE", "COMPONENT", "PO", "PART", "QUANTITY", "PARTLUMPSUM",
            "STATUS", "FAILURESUBCODE", "STOAGRELOC", "CATEGORY", "SPECIFIC", "DOWNTIME", "BILLINGCODE",
            "TESTERCONTROL", "DPC", "BILLING", "AVG", "DUEDATETIME"
        };

        /// <summary>
        /// GetLine turns any "|" inside a value into a space so it cannot split the line. "=" is
        /// left alone, because GetDict splits each part only at its first "=".
        /// </summary>
        private const string LabourSeparator = "|";
        private const string LabourValueSeparator = "=";

        /// <summary>
        /// Down-code ids stored in downwo.downcode_id, the same ids as DownWorkOrder.
        /// </summary>
        public enum DownTimeCodes
        {
            /// <summary>
            /// Each member takes its number from DownWorkOrder: AmtDueUnitsDown is 1, PMOverdue is
            /// 3 and BackLogged is 4.
            /// </summary>
            AmtDueUnitsDown = DownWorkOrder.PARTIAL_DOWN_AFTER_REPAIR,
            PMOverdue = DownWorkOrder.TOTAL_DOWN_FROM_REPAIR_START_TIME,
            BackLogged = DownWorkOrder.TOTAL_DOWN_IN_LABOR_TIME
        }

        public static void PrintErrorMessage(this Exception ex)
        {
            // Any failure while writing the log is swallowed, so logging an exception never throws
            // back to the caller.
            try
            {
                Console.Error.WriteLine(DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + " " + ex);
            }
            catch (Exception)
            {
            }
        }

        public static void SetExceptionSync(Exception ex)
        {
            PrintErrorMessage(ex);
        }

        public static void SetJsonSync(string json)
        {
        }

        public static int ConvertDecimalToSeconds(double hours)
        {
            // For example, 1.5 hours gives 5400 seconds.
            return (int)Math.Round(hours * 3600);
        }

        public static double ConvertSecondsToDecimal(int seconds)
        {
            // The result is rounded to two decimals, so a round trip can lose time: 100 s becomes
            // 0.03 h, which converts back to 108 s.
            return Math.Round(seconds / 3600.0, 2);
        }

        /// <summary>
        /// Loads the date, time and currency formats of the selected service area.
        /// </summary>
        public static void SetDateTimeFormat()
        {
            var features = new GlobalManager().GetDateTimeFormat();
            // With no features, every format keeps its current value, and a blank Date or Time
            // keeps only that part unchanged.
            if (features != null)
            {
                if (!string.IsNullOrWhiteSpace(features.Date))
                {
                    DATE_FORMAT = features.Date;
                }
                if (!string.IsNullOrWhiteSpace(features.Time))
                {
                    TIME_FORMAT = features.Time;
                    dateTimeFormatNew = features.Time;
                }
            }
        }

        public static string GetCurrentCurrency()
        {
            var features = new GlobalManager().GetDateTimeFormat();
            return features?.Currency ?? string.Empty;
        }

        /// <summary>
        /// Closes the shared SQLite connection before the database file is copied, and opens it
        /// again afterwards when isForReopen is true.
        /// </summary>
        public static void CloseOpenConnection(bool isForReopen)
        {
            lock (EQ2Database.locker ?? new object())
            {
                if (isForReopen)
                {
                    // A reopen creates a connection only when none exists, so calling it twice
                    // with true keeps the first connection.
                    if (EQ2Database.connection == null)
                    {
                        EQ2Database.connection = new SQLiteConnection(DatabasePath);
                    }
                }
                else if (EQ2Database.connection != null)
                {
                    EQ2Database.connection.Close();
                    // Setting the field to null is what lets the next reopen build a fresh
                    // connection.
                    EQ2Database.connection = null;
                }
            }
        }

        public static string GetLine(Dictionary<string, string> values)
        {
            // Pairs follow the dictionary's order, and null values become empty:
            // {"PO":"12|A","QUANTITY":null} gives "PO=12 A|QUANTITY=".
            return string.Join(LabourSeparator, values.Select(v => v.Key + LabourValueSeparator + (v.Value ?? string.Empty).Replace(LabourSeparator, " ")));
        }

        public static Dictionary<string, string> GetDict(string line)
        {
            // Every labour key starts out empty, so looking up a known key never fails. Keys that
            // are not in LabourKeys are added as found, a repeated key keeps its last value, and
            // parts with no "=" or starting with "=" are skipped. For example, "PO=12|X=a=b" gives
            // PO "12" and X "a=b".
            var result = LabourKeys.ToDictionary(k => k, k => string.Empty);
            foreach (var part in (line ?? string.Empty).Split(new[] { LabourSeparator }, StringSplitOptions.RemoveEmptyEntries))
            {
                int index = part.IndexOf(LabourValueSeparator, StringComparison.Ordinal);
                if (index > 0)
                {
                    result[part.Substring(0, index)] = part.Substring(index + 1);
                }
            }
            return result;
        }

        public static string GetCopyrightText()
        {
            return "Copyright \u00A9 " + DateTime.Now.Year + " TALRIVIA. All rights reserved.";
        }

        public static string GetTimeFormatFromSeconds(int seconds)
        {
            var span = TimeSpan.FromSeconds(Math.Abs(seconds));
            // The hours are truncated and never wrap at 24: -3725 gives "-01:02:05" and 360000
            // gives "100:00:00".
            return (seconds < 0 ? "-" : string.Empty) + ((int)span.TotalHours).ToString("00") + ":" + span.Minutes.ToString("00") + ":" + span.Seconds.ToString("00");
        }

        /// <summary>
        /// Hours until a work order of this priority is due: the priority's close time.
        /// </summary>
        public static int GetPriorityCloseHours(int priorityId)
        {
            var priority = new SettingManager().GetPrioritySettings(priorityId);
            // An unknown priority yields 0 hours, and any fractional close time is truncated.
            return priority == null ? 0 : (int)priority.CloseTime;
        }

        /// <summary>
        /// Reads the user name that the sign-in page shows after "username:".
        /// </summary>
        public static string GetUsername(string html)
        {
            // The token ends at '<', whitespace, a quote or a backslash.
            int start = html.IndexOf("username:", StringComparison.Ordinal) + "username:".Length;
            int end = start;
            while (end < html.Length && html[end] != '<' && !char.IsWhiteSpace(html[end]) && html[end] != '"' && html[end] != '\\')
            {
                end++;
            }
            // When whitespace follows the colon, the first scan stops at once. The whitespace is
            // skipped and the next token is read, so "username: abc<br>" gives "abc".
            if (end == start)
            {
                while (end < html.Length && char.IsWhiteSpace(html[end]))
                {
                    end++;
                }
                start = end;
                while (end < html.Length && html[end] != '<' && !char.IsWhiteSpace(html[end]) && html[end] != '"' && html[end] != '\\')
                {
                    end++;
                }
            }
            return html.Substring(start, end - start).Trim();
        }

        public static string GetSignaturePopUp(DateTime lastSignature)
        {
            // DateTime.MinValue means no signature was recorded. Any other date is shown in the
            // current formats, so it follows SetDateTimeFormat.
            return lastSignature == DateTime.MinValue
                ? "Your daily signature is missing. Do you want to sign now?"
                : "Your last signature was on " + lastSignature.ToString(DATE_FORMAT + " " + TIME_FORMAT) + ". Do you want to sign now?";
        }

        public static string DecodeFrom64(string encoded)
        {
            return Functions.DecodeFrom64(encoded);
        }
    }
}

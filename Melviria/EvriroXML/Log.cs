/*
 * Holds the messages, key lists and status flags of a run in static, process-wide properties, with
 * helpers that join a list into one string or check its lines.
 */
using System;
using System.Collections.Generic;

namespace Melviria.EvriroXML
{
	/// <summary>
	/// Logging messages tijdens Evriro proces
	/// </summary>
	public class Log
	{
		public static bool StackTrace { get; set; }
		/// <summary>
		/// The lists stay null until a caller assigns them.
		/// </summary>
		public static List<string> Exceptions { get; set; }
		public static List<string> Messages { get; set; }
		public static List<string> NegativePremiumKeys { get; set; }
		public static List<string> PostPaymentKeys { get; set; }
		public static List<string> ToBeSplitPeriods { get; set; }
		public static List<string> ProcessMessages { get; set; }
		public static List<string> Person_NotSelected { get; set; }
		public static List<string> Person_Selected { get; set; }
		public static List<string> Queries { get; set; }
		public static bool InvalidPayPeriod { get; set; }
		public static bool PayPeriodWithoutPension { get; set; }

		public static bool ResumeBlockCanBeUnLocked { get; set; }
		public static bool ResumeUnLockedByCode { get; set; }
		public static bool ResumeIsBlocked { get; set; }

		public static string LogToString(List<string> log, string separator)
		{
			string Result = "";
			if (log == null) return Result;

			// A separator follows every line, the last included: ["x","y"] with ", " gives "x, y,
			// ".
			foreach (string logLine in log)
			{
				Result = Result + logLine + separator;
			}
			return Result;
		}

		public static bool LogHoldsOnly(List<string> log, string[] SearchStrings)
		{
			// An empty log, or one with only empty lines, yields true. The log must not be null.
			bool Result = true;
			bool lineCheckOK;
			foreach (string logLine in log)
			{
				if (logLine != "")
				{
					lineCheckOK = false;
					foreach (string s in SearchStrings)
					{
						if (logLine.IndexOf(s) > -1)
						{
							lineCheckOK = true;
							break;
						}
					}
					// A single unmatched line keeps the result false: with search ["err"], lines
					// "a err" and "b" give false.
					Result &= lineCheckOK;
				}
			}
			return Result;
		}
	}
}

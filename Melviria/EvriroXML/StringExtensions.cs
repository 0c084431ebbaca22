/*
 * Extension methods treat the string argument as a set of characters, then locate or remove those
 * characters in the target string.
 */
using System;

namespace Melviria.EvriroXML
{
    public static class StringExtensions
    {
        public static int IndexOfMulti(this string s, string value)
        {
            int res = -1;

            // Each character that is found overwrites res, so the result comes from the last
            // character of value that occurs in s. For example, "ab-cd".IndexOfMulti("-a") returns
            // 0.
            foreach (char c in value)
            {
                int index = s.IndexOf(c);

                if (index != -1)
                {
                    res = index;
                }
            }

            return res;
        }

        public static string ReplaceMulti(this string s, string value)
        {
            foreach (char c in value)
            {
                s = s.Replace(c.ToString(), "");
            }

            return s;
        }
    }
}

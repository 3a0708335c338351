/*
 * Strips every run from a '<' to the next '>' out of a string; an unclosed '<' stays.
 */
using System.Text.RegularExpressions;

namespace CustomerContactSystem.Core.Infrastructure.Utility
{
    public static class StringExtensions
    {
        public static string HtmlStripped(this string value)
        {
            return Regex.Replace(value, "<[^>]*>", string.Empty);
        }
    }
}

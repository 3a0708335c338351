/*
 * Formats a bool as the text "Yes" or "No".
 */
namespace CustomerContactSystem.Core.Infrastructure.Utility
{
    public static class BoolExtensions
    {
        public static string ToYesNo(this bool value)
        {
            return value ? "Yes" : "No";
        }
    }
}

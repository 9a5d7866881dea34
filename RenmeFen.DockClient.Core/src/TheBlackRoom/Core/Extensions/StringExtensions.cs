namespace TheBlackRoom.Core.Extensions
{
    using System.Globalization;
    using System.Text.RegularExpressions;

    public static class StringExtensions
    {
        public static bool RegexMatches(this string text, string pattern)
        {
            return Regex.IsMatch(text, pattern);
        }

        /// <summary>
        /// Matches the pattern and hands out its capture groups in order; they are null when
        /// there is no match.
        /// </summary>
        public static bool RegexMatches(this string text, string pattern, out string group1)
        {
            var m = Regex.Match(text, pattern);
            group1 = m.Success ? m.Groups[1].Value : null;
            return m.Success;
        }

        public static bool RegexMatches(this string text, string pattern, out string group1, out string group2)
        {
            var m = Regex.Match(text, pattern);
            group1 = m.Success ? m.Groups[1].Value : null;
            group2 = m.Success ? m.Groups[2].Value : null;
            return m.Success;
        }

        public static bool RegexMatches(this string text, string pattern, out string group1, out string group2, out string group3)
        {
            var m = Regex.Match(text, pattern);
            group1 = m.Success ? m.Groups[1].Value : null;
            group2 = m.Success ? m.Groups[2].Value : null;
            group3 = m.Success ? m.Groups[3].Value : null;
            return m.Success;
        }

        /// <summary>
        /// Capitalises the first letter of every word ("magic missile" gives "Magic Missile").
        /// </summary>
        public static string ToTitleCase(this string text)
        {
            return CultureInfo.CurrentCulture.TextInfo.ToTitleCase(text);
        }
    }
}

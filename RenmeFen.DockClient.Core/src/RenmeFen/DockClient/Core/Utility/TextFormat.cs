using System.Drawing;
using System.Text;
using System.Text.RegularExpressions;

namespace RenmeFen.DockClient.Core.Utility
{
    /// <summary>
    /// Turns the game's text markup ([b], [i], [ul], [fixed], [arcane], [hand], [strange],
    /// [print] and their closing tags) into RTF.
    /// </summary>
    public static class TextFormat
    {
        public static string FontFixed { get; set; } = "Courier New";
        public static string FontArcane { get; set; }
        public static string FontHandwriting { get; set; }
        public static string FontStrange { get; set; }

        private static readonly Regex Tags = new Regex(@"\[(/?)(b|i|ul|fixed|arcane|hand|strange|print)\]", RegexOptions.IgnoreCase);

        /// <summary>
        /// A whole RTF document of the text in the given colour, font and size (points); the font
        /// tags switch to the fonts set above, or stay on fontName where these are unset.
        /// </summary>
        public static string FormatToRtf(string markup, Color colour, string fontName, float size)
        {
            var rtf = new StringBuilder(@"{\rtf1\ansi\deff0{\fonttbl");
            // Table order fixes the indices the tags use: \f0 base, \f1 fixed, \f2 arcane, \f3
            // hand, \f4 strange.
            var fonts = new[] { fontName, FontFixed, FontArcane, FontHandwriting, FontStrange };
            for (int i = 0; i < fonts.Length; i++)
                rtf.Append($@"{{\f{i}\fnil {Escape(string.IsNullOrWhiteSpace(fonts[i]) ? fontName : fonts[i])};}}");
            // The colour table starts with an empty auto entry, so the given colour is \cf1. \fs
            // is in half-points: 9 pt gives 18, and 8.25 pt truncates to 16.
            rtf.Append($@"}}{{\colortbl ;\red{colour.R}\green{colour.G}\blue{colour.B};}}\f0\fs{(int)(size * 2)}\cf1 ");

            int pos = 0;
            foreach (Match m in Tags.Matches(markup ?? string.Empty))
            {
                rtf.Append(Escape(markup.Substring(pos, m.Index - pos)));
                pos = m.Index + m.Length;
                // Group 1 holds the "/" of a closing tag.
                bool close = m.Groups[1].Length > 0;
                switch (m.Groups[2].Value.ToLowerInvariant())
                {
                    // Nesting is not tracked: a closing tag always emits the off word, whether or
                    // not its tag was opened.
                    case "b": rtf.Append(close ? @"\b0 " : @"\b "); break;
                    case "i": rtf.Append(close ? @"\i0 " : @"\i "); break;
                    case "ul": rtf.Append(close ? @"\ulnone " : @"\ul "); break;
                    // Closing any font tag returns to \f0, not to an outer font tag.
                    case "fixed": rtf.Append(close ? @"\f0 " : @"\f1 "); break;
                    case "arcane": rtf.Append(close ? @"\f0 " : @"\f2 "); break;
                    case "hand": rtf.Append(close ? @"\f0 " : @"\f3 "); break;
                    case "strange": rtf.Append(close ? @"\f0 " : @"\f4 "); break;
                    // Only print reaches here, and both of its forms select the base font.
                    default: rtf.Append(@"\f0 "); break;
                }
            }
            rtf.Append(Escape((markup ?? string.Empty).Substring(pos)));
            return rtf.Append('}').ToString();
        }

        private static string Escape(string text)
        {
            var sb = new StringBuilder();
            foreach (char c in text)
            {
                if (c == '\\' || c == '{' || c == '}') sb.Append('\\').Append(c);
                else if (c == '\n') sb.Append(@"\par ");
                else if (c == '\r') continue;
                else if (c > 127) sb.Append($@"\u{(short)c}?");
                else sb.Append(c);
            }
            return sb.ToString();
        }
    }
}

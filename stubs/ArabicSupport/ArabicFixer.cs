// Stand-in for ArabicSupport (Arabic text fixer): puts text in right-to-left display order. Each
// line (lines split at the "\n" escape the localization files use) is reversed, keeping runs of
// left-to-right characters (Latin, digits) in their own order, and the lines come out in reverse.
using System;
using System.Linq;
using System.Text;

namespace ArabicSupport
{
    public static class ArabicFixer
    {
        public static string Fix(string text)
        {
            return string.Join("\\n", text.Split(new[] { "\\n" }, StringSplitOptions.None).Reverse().Select(FixLine));
        }

        private static string FixLine(string text)
        {
            var sb = new StringBuilder(text.Length);
            int i = text.Length - 1;
            while (i >= 0)
            {
                if (!IsLtr(text[i]))
                {
                    sb.Append(text[i--]);
                    continue;
                }
                // Extend the run leftwards over neutrals as long as no right-to-left letter intervenes.
                int start = i;
                for (int j = i - 1; j >= 0 && !IsRtl(text[j]); j--)
                {
                    if (IsLtr(text[j]))
                    {
                        start = j;
                    }
                }
                sb.Append(text, start, i - start + 1);
                i = start - 1;
            }
            return sb.ToString();
        }

        private static bool IsRtl(char c)
        {
            return !char.IsDigit(c) && ((c >= '\u0590' && c <= '\u08FF') || (c >= '\uFB1D' && c <= '\uFDFF') || (c >= '\uFE70' && c <= '\uFEFF'));
        }

        private static bool IsLtr(char c)
        {
            return char.IsLetterOrDigit(c) && !IsRtl(c);
        }
    }
}

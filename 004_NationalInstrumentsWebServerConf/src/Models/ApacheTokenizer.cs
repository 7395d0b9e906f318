/*
 * Splits Apache-style directive lines into tokens, and quotes, escapes and comments out values
 * being written back. ParseLine skips whitespace with StrSpn, then reads either a quoted token up
 * to an unescaped matching quote or a bare token up to the next whitespace. It unescapes each
 * token as it goes. Quote and Escape do the reverse for values that contain whitespace.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

namespace NationalInstruments.Web.ServerConfiguration.Models
{
    internal static class ApacheTokenizer
    {
        /// <summary>
        /// Space, tab, newline, vertical tab, form feed and carriage return.
        /// </summary>
        private static readonly char[] ApacheWhitespace = { ' ', '\t', '\n', '\x0b', '\x0c', '\r' };

        private const string CommentMarker = "#";

        /// <summary>
        /// Only a '#' in the first position counts, so an indented '#' line is not treated as a
        /// comment.
        /// </summary>
        public static bool IsComment(string line) => line.StartsWith(CommentMarker);

        private static bool IsQuote(char c) => c == '\'' || c == '"';

        /// <summary>
        /// Returns the index of the first character at or after startIndex that is not in chars, or
        /// str.Length if there is none. For example, StrSpn(ws, "  ab") is 2.
        /// </summary>
        private static int StrSpn(char[] chars, string str, int startIndex = 0)
        {
            if (startIndex < 0 || startIndex > str.Length)
                throw new IndexOutOfRangeException($"Starting index {startIndex} is outside the range of the string");

            int i = startIndex;
            for (; i < str.Length; ++i)
            {
                if (!chars.Contains(str[i]))
                    break;
            }

            return i;
        }

        /// <summary>
        /// Null or empty input becomes "" in double quotes. A value is wrapped only if it contains
        /// whitespace, so a quote or backslash without whitespace passes through unchanged.
        /// </summary>
        public static string Quote(string str)
        {
            if (String.IsNullOrEmpty(str)) return "\"\"";

            if (str.IndexOfAny(ApacheWhitespace) != -1)
                str = "\"" + Escape(str, '"') + "\"";
            return str;
        }

        public static string Escape(string str, char quote)
        {
            // Puts a backslash before every backslash and quote character: a"b\c becomes a\"b\\c.
            string pattern = @"(\\|" + Regex.Escape(quote.ToString()) + ")";
            return Regex.Replace(str, pattern, "\\$1");
        }

        /// <summary>
        /// With no quote, only \\ collapses to \; with a quote, \" (or \') also becomes the bare
        /// quote.
        /// </summary>
        public static string Unescape(string str, char? quote)
        {
            var escapedChars = quote == null ?
                @"\\" : @"\\|" + Regex.Escape(quote.ToString());
            var pattern = @"\\(" + escapedChars + ")";
            return Regex.Replace(str, pattern, "$1");
        }

        /// <summary>
        /// The result starts with '#', so IsComment returns true for it.
        /// </summary>
        public static string Comment(string line) => CommentMarker + line;

        /// <summary>Gets the tokens from a directive line.</summary>
        /// <remarks>https://github.com/apache/httpd/blob/22ef17289c8c477aeb1aaf28cca5099b9ec00e2b/server/util.c#L585 </remarks>
        public static string[] ParseLine(string line)
        {
            // Null means a comment, empty or all-whitespace line; a directive always gives at
            // least one token.
            if (IsComment(line))
                return null;

            var i = StrSpn(ApacheWhitespace, line);
            if (i == line.Length)
                return null;

            // Trace for `Define "A B" c`: the bare token ends at index 6, the quoted token runs
            // from 8 to the quote at 11, and c runs to the end, giving [Define, A B, c].
            var tokens = new List<string>();
            do
            {
                char? quote = null;
                int j; // end of token
                if (IsQuote(line[i]))
                {
                    quote = line[i];
                    i++;
                    if (i == line.Length) // edge case for broken trailing quote
                    {
                        tokens.Add(String.Empty);
                        break;
                    }

                    // find closing quote
                    bool escaped = false;
                    // The escaped flag skips the character after each backslash, so \" does not
                    // close the token. With no closing quote, j stops at line.Length and the rest
                    // of the line becomes the token.
                    for (j = i; j < line.Length; j++)
                    {
                        if (escaped)
                            escaped = false;
                        else if (line[j] == '\\')
                            escaped = true;
                        else if (line[j] == quote)
                            break;
                    }
                }
                else
                {
                    // Returns -1 when the bare token runs to the end of the line.
                    j = line.IndexOfAny(ApacheWhitespace, i);
                }

                // Fix missing trailing quote
                if (j < 0) j = line.Length;

                // The slice excludes both the opening and closing quote characters.
                var token = line.Substring(i, j - i);
                tokens.Add(Unescape(token, quote));

                // advance to next token
                i = (j < line.Length) ? StrSpn(ApacheWhitespace, line, j + 1) : line.Length;
            } while (i < line.Length);

            return tokens.ToArray();
        }
    }
}

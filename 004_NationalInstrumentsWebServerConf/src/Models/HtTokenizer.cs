/*
 * Splits configuration text into pieces. Lines that are blank or begin with # are skipped, and
 * other lines are split on colons. ParseList breaks a value into members separated by whitespace
 * and keeps quoted members whole. The caller decides through OpeningQuoteChecker whether a quote
 * opens a quoted section, and MemberValidator runs on each member before it is added. EscapeString
 * and Comment go the other way, producing text that ParseList reads back.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace NationalInstruments.Web.ServerConfiguration.Models
{
    internal static class HtTokenizer
    {
        private const string CommentMarker = "#";
        private static readonly char[] EntryDelimiter = { ':' };

        public delegate void MemberValidator(string member);

        public delegate bool OpeningQuoteChecker(string preQuoteMemberString);

        public static bool IsCommentOrWhitespace(string line)
        {
            return string.IsNullOrWhiteSpace(line) || line.StartsWith(CommentMarker);
        }

        public static string[] ParseLine(string line)
        {
            // Returns null for comment or blank lines, so callers must check for null; every colon
            // splits, so a:b:c yields three pieces.
            return IsCommentOrWhitespace(line) ? null : line.Split(EntryDelimiter);
        }

        public static IEnumerable<string> ParseList(
            string value,
            OpeningQuoteChecker openingQuoteChecker,
            MemberValidator memberValidator)
        {
            var list = new List<string>();
            var inQuotes = false;
            var openingQuote = '"';
            var memberString = new StringBuilder();

            for (var index = 0; index < value.Length; index += 1)
            {
                var character = value[index];

                // Unescape
                var wasEscaped = false;
                // Backslash escapes count only inside quotes, and only before another backslash or
                // the current opening quote; any other backslash stays literal. For example,
                // inside "a\"b" the escaped quote becomes part of the member a"b.
                if (inQuotes)
                {
                    if (character == '\\' && index < value.Length - 1)
                    {
                        var next = value[index + 1];
                        if (next == '\\' || next == openingQuote)
                        {
                            wasEscaped = true;
                            character = next;
                            ++index;
                        }
                    }
                }

                var isWhitespace = char.IsWhiteSpace(character);
                if (isWhitespace && !inQuotes)
                {
                    if (memberString.Length != 0)
                    {
                        var member = memberString.ToString();
                        memberValidator(member);
                        list.Add(member);
                        memberString.Clear();
                    }

                    continue;
                }

                // The checker sees the text gathered so far for the current member; if it refuses,
                // the quote falls through and is appended as an ordinary character.
                if (!inQuotes && (character == '\'' || character == '"'))
                {
                    if (openingQuoteChecker(memberString.ToString()))
                    {
                        inQuotes = true;
                        openingQuote = character;
                        continue;
                    }
                }

                // wasEscaped keeps an escaped quote from closing the section, and an empty pair of
                // quotes adds no member.
                if (inQuotes && openingQuote == character && !wasEscaped)
                {
                    if (memberString.Length != 0)
                    {
                        var member = memberString.ToString();
                        memberValidator(member);
                        list.Add(member);
                        memberString.Clear();
                    }

                    inQuotes = false;
                    continue;
                }

                memberString.Append(character);
            }

            // A member still open at the end of the value, including one inside an unclosed quote,
            // is added as well.
            if (memberString.Length != 0)
            {
                var member = memberString.ToString();
                memberValidator(member);
                list.Add(member);
            }

            return list;
        }

        public static string Comment(string line)
        {
            return CommentMarker + line;
        }

        /// <summary>
        /// An empty value, one with whitespace or one that starts with a quote is wrapped in double
        /// quotes, so only backslashes and double quotes need escaping. For example, a b\c becomes
        /// "a b\\c". Any other value is returned unchanged.
        /// </summary>
        public static string EscapeString(string str)
        {
            var containsWhitespace = string.Empty.Equals(str) || str.Any(char.IsWhiteSpace);
            var startsWithQuote = str.StartsWith("\"") || str.StartsWith("'");
            if (containsWhitespace || startsWithQuote)
            {
                str = str.Replace("\\", "\\\\");
                str = str.Replace("\"", "\\\"");
                return '"' + str + '"';
            }

            return str;
        }
    }
}

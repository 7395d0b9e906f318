using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Security.AccessControl;
using System.Security.Principal;
using System.Text;
using System.Text.RegularExpressions;
using Newtonsoft.Json;

namespace NationalInstruments.Web.ServerConfiguration.Utility
{
    /// <summary>
    /// Holds text split into plain parts and numbered link captions, so the UI can render clickable
    /// links between text parts.
    /// </summary>
    public sealed class LinkString
    {
        private readonly IReadOnlyList<string> _textParts;
        private readonly IReadOnlyList<IndexLabelPair> _links;

        /// <summary>
        /// Creates a new LinkString from a text string that is not a format string.
        /// </summary>
        /// <param name="text">The text to initialize the <see cref="TextParts"/>
        /// and <see cref="Links"/> properties with. Its link tags are parsed,
        /// but it is not passed to string.Format, so braces are kept.</param>
        /// <exception cref="ArgumentNullException"><paramref name="text"/> is
        /// <see langword="null"/>.</exception>
        public LinkString(string text)
        {
            if (text == null)
            {
                throw new ArgumentNullException(nameof(text));
            }

            // Passing null args skips string.Format, so braces in plain text are kept as they are.
            ParseString(null, text, null, out _textParts, out _links);
        }

        /// <summary>
        /// Initializes the <see cref="TextParts"/> and <see cref="Links"/>
        /// properties directly.
        /// </summary>
        /// <param name="textParts">The value <see cref="TextParts"/> will be
        /// initialized with.</param>
        /// <param name="links">The value <see cref="Links"/> will be
        /// initialized with.</param>
        private LinkString(
            IReadOnlyList<string> textParts,
            IReadOnlyList<IndexLabelPair> links)
        {
            // The lists are taken as given; callers pass read-only lists produced by ParseString.
            _textParts = textParts;
            _links = links;
        }

        /// <summary>
        /// Creates a new LinkString from a format string by parsing formatting
        /// and link tags and initializing <see cref="TextParts"/> and
        /// <see cref="Links"/> accordingly. This version uses the current
        /// culture of the current UI thread.
        /// </summary>
        /// <param name="format">A format string, which may include link tags.</param>
        /// <param name="args">String interpolation format args.</param>
        /// <exception cref="ArgumentNullException"><paramref name="format"/> or
        /// <paramref name="args"/> is <see langword="null"/>.</exception>
        public static LinkString Format(string format, params object[] args) =>
            Format(CultureInfo.CurrentUICulture, format, args);

        /// <summary>
        /// Creates a new LinkString from a format string by parsing formatting
        /// and link tags and initializing <see cref="TextParts"/> and
        /// <see cref="Links"/> accordingly. This version uses the specified
        /// <paramref name="provider"/>.
        /// </summary>
        /// <param name="provider">A format provider to be used, or
        /// <see langword="null"/> to use the current culture.</param>
        /// <param name="format">A format string, which may include link tags.</param>
        /// <param name="args">String interpolation format args.</param>
        /// <exception cref="ArgumentNullException"><paramref name="format"/> or
        /// <paramref name="args"/> is <see langword="null"/>.</exception>
        public static LinkString Format(
            IFormatProvider provider,
            string format,
            params object[] args)
        {
            if (format == null)
            {
                throw new ArgumentNullException(nameof(format));
            }

            if (args == null)
            {
                throw new ArgumentNullException(nameof(args));
            }

            // Formatting is applied to each text part and caption after splitting, so formatted
            // argument values are never scanned for link tags.
            ParseString(
                provider,
                format,
                args,
                out var textParts,
                out var links);

            return new LinkString(textParts, links);
        }

        /// <summary>
        /// Gets the parts of the parsed string not tagged as links.
        /// </summary>
        /// <value>
        /// Text and formatting tags (including link captions) as parsed from
        /// the format string passed in when using the LinkString(string) or
        /// Format constructor variants.
        /// </value>
        public IReadOnlyList<string> TextParts => _textParts;

        /// <summary>
        /// Gets a dictionary of the links parsed from the format string in the
        /// Format constructor or static method.
        /// </summary>
        /// <value>
        /// Link tags as parsed from the format string passed in to the
        /// <see cref="Format(IFormatProvider, string, object[])"/> method or
        /// its overload. This value may be empty if the
        /// <see cref="LinkString(string)"/> constructor was used.
        /// </value>
        public IReadOnlyList<IndexLabelPair> Links => _links;

        /// <summary>
        /// Formats our strings if the args parameter is not null, otherwise
        /// ignores formatting.
        /// </summary>
        /// <param name="provider">The System.IFormatProvider, or IFormatProvider
        /// to use for formatting. This value may be null to use the current
        /// culture as the format provider.</param>
        /// <param name="format">The format string. Must not be null.</param>
        /// <param name="args">The array of objects to format with the format
        /// string. This value may be null to ignore formatting.</param>
        /// <returns>The formatted string or the original string.</returns>
        private static string FormatIfNeeded(
            IFormatProvider provider,
            string format,
            object[] args) =>
            args != null ?
                string.Format(provider, format, args) :
                format;

        private static void ParseString(
            IFormatProvider provider,
            string format,
            object[] args,
            out IReadOnlyList<string> textParts,
            out IReadOnlyList<IndexLabelPair> links)
        {
            // Collects static text across "<<" escapes until a link tag ends the current part.
            var lastText = new StringBuilder();
            var allText = new List<string>();
            var allLinks = new List<IndexLabelPair>();

            // Holds the index of the link tag just read, until its caption token arrives.
            int lastIndex = -1;
            ParseState state = ParseState.Static;

            // Regex.Split with capture groups yields text, then either one "<" captured from "<<"
            // or an index followed by a caption, repeating. For example, "a <0 b> c" splits into
            // "a ", "0", "b", " c".
            foreach (var token in Regex.Split(
                format,
                @"(?:(<)<|<([0-9]+) ((?:[^>]|>>)+)>)"))
            {
                switch (state)
                {
                    case ParseState.Static:
                        // Static tokens are always appended, even when empty, so the state machine
                        // stays aligned with the split pattern.
                        lastText.Append(token);
                        state = ParseState.LinkIndexOrEscape;
                        break;

                    // Encode "<" as "<<"
                    // <0 Text with an <<embedded>> link>
                    // <1 <<information>>

                    case ParseState.LinkIndexOrEscape:
                        // A lone "<" token comes only from the "<<" escape, so it is literal text
                        // and the current part continues.
                        if (token == "<")
                        {
                            lastText.Append(token);
                            state = ParseState.Static;
                        }
                        else
                        {
                            // ">>" is unescaped only at this point, since ">" inside plain text
                            // needs no escaping in the pattern.
                            lastText.Replace(">>", ">");
                            allText.Add(FormatIfNeeded(
                                provider,
                                lastText.ToString(),
                                args));
                            lastText.Clear();

                            // The pattern only captures digits here, but int.Parse can still
                            // overflow on a very long index.
                            lastIndex = int.Parse(token);
                            state = ParseState.LinkCaption;
                        }
                        break;

                    case ParseState.LinkCaption:
                        // Captions may contain escaped brackets, for example "<<info>>" becomes
                        // "<info>".
                        var caption = token.Replace("<<", "<").Replace(">>", ">");
                        allLinks.Add(new IndexLabelPair(
                            lastIndex,
                            FormatIfNeeded(provider, caption, args)));

                        state = ParseState.Static;
                        break;
                }
            }

            // Trailing text is added only when it is non-empty, so a string that ends with a link
            // has no empty last part.
            if (lastText.Length > 0)
            {
                lastText.Replace(">>", ">");
                allText.Add(FormatIfNeeded(
                    provider,
                    lastText.ToString(),
                    args));
            }

            textParts = allText.AsReadOnly();
            links = allLinks.AsReadOnly();
        }

        /// <summary>
        /// The order follows the tokens Regex.Split emits for each match: text, then an escape or
        /// index, then a caption.
        /// </summary>
        private enum ParseState
        {
            Static,
            LinkIndexOrEscape,
            LinkCaption,
        }
    }
}

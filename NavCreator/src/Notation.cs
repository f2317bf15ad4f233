/*
 * Static helpers for a driving notation written as space-separated tokens. BasicNotation maps
 * class keys such as "Direction.Left" to the symbol text users type, and PrepareRegexes builds the
 * corner, direction and opens/tightens patterns from it. It must run after BasicNotation is set
 * and before IsCorner, IsOpensOrTightens, AdjustCorner or GetSymbols, which read those patterns.
 * GetSymbols turns text into classed symbols, Adjust reorders two categories inside each
 * Link-separated chunk, and ReplaceToken swaps whole tokens. DifficultiesFollow decides which side
 * of a corner's number the direction symbol sits on.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace NavCreator
{
    internal static class Notation
    {
        /// <summary>
        /// Compared case-insensitively by IsReserved.
        /// </summary>
        public static readonly string[] ReservedTags = new string[]
        {
            "1", "2", "3"
        };

        /// <summary>
        /// PrepareRegexes looks entries up by class key through IndexOf, while the symbol checks
        /// compare against each entry's Value.
        /// </summary>
        public static DictionaryBindingList<string, string> BasicNotation { get; set; }

        static private Regex _regexDifficulty = new Regex("[0-9]+", RegexOptions.Compiled);
        /// <summary>
        /// These four stay null until PrepareRegexes runs.
        /// </summary>
        static private Regex _regexCornerNumberFirst;
        static private Regex _regexCornerDirectionFirst;
        static private Regex _regexOpensTightens;
        static private Regex _regexDirection;

        /// <summary>
        /// True means a corner is written direction first: if the left symbol were "L", true
        /// accepts "L3" and false accepts "3L".
        /// </summary>
        internal static bool DifficultiesFollow
        {
            get;
            set;
        }

        public static bool IsReservedGroup(string groupName)
            => groupName.Equals("Syntax", StringComparison.InvariantCultureIgnoreCase)
            || groupName.Equals("System", StringComparison.InvariantCultureIgnoreCase)
            || groupName.Equals("Notation", StringComparison.InvariantCultureIgnoreCase)
            || groupName.Equals("Info", StringComparison.InvariantCultureIgnoreCase)
            || groupName.Equals("Style", StringComparison.InvariantCultureIgnoreCase)
            || groupName.Equals("imageKeys", StringComparison.InvariantCultureIgnoreCase);

        public static bool IsStartStop(string groupName) => groupName.Equals("Start/Stop", StringComparison.InvariantCultureIgnoreCase);

        public static bool IsFixedGroup(string groupName) => IsStartStop(groupName);

        /// <summary>
        /// Returns false while BasicNotation is null; otherwise a corner, an opens/tightens tag, a
        /// reserved tag or any notation value (case-insensitive) counts.
        /// </summary>
        public static bool IsMinimalSetSymbol(string tagName)
        {
            if (BasicNotation != null)
            {
                bool isCorner = IsCorner(tagName);
                bool isOpensOrTightens = IsOpensOrTightens(tagName);
                bool isReserved = IsReserved(tagName);
                if (isCorner || isOpensOrTightens || isReserved)
                    return true;
                foreach (EditableKeyValuePair<string, string> element in BasicNotation)
                    if (element.Value.Equals(tagName, StringComparison.InvariantCultureIgnoreCase))
                        return true;
            }
            return false;
        }

        /// <summary>
        /// Unlike IsMinimalSetSymbol, this compare is case-sensitive.
        /// </summary>
        public static bool IsNotationSymbol(string symbol)
        {
            if (BasicNotation != null)
            {
                foreach (var element in BasicNotation)
                    if (symbol.Equals(element.Value))
                        return true;
            }
            return false;
        }

        public static List<Symbol> GetSymbols(string input)
        {
            // Splits on spaces only, so a tab stays inside a token; runs of spaces yield no empty
            // tokens. BasicNotation must be set, or FirstOrDefault throws.
            string[] tokens = input.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            List<Symbol> list = new List<Symbol>();
            foreach (string token in tokens)
            {
                // find from BasicNotation
                EditableKeyValuePair<string, string> foundKey = BasicNotation.FirstOrDefault(n => n.Value.Equals(token));
                // A token not in the notation gets a default class: a corner becomes Turn.Curve,
                // an all-digit token such as "12" becomes Difficulty.Number, anything else
                // Unknown.Unknown.
                if (foundKey == null)
                {
                    // put default classes
                    if (IsCorner(token))
                        list.Add(new Symbol(@"Turn.Curve", token));
                    else if (IsDifficulty(token))
                        list.Add(new Symbol(@"Difficulty.Number", token));
                    else
                        list.Add(new Symbol(@"Unknown.Unknown", token));
                }
                else
                {
                    _ = new SymbolClass(foundKey.Key).Type;
                    list.Add(new Symbol(foundKey.Key, token));
                }
            }
            return list;
        }

        public static string Adjust(string input, string cat1, string cat2, bool cat1follow)
            => Adjust(GetSymbols(input), cat1, cat2, cat1follow);

        /// <summary>
        /// Rewrites each corner token with its direction on the requested side. IsCorner recognizes
        /// only the layout set by DifficultiesFollow, while follow picks the output: with "L",
        /// follow true turns "3L" into "L3".
        /// </summary>
        public static string AdjustCorner(List<Symbol> symbols, bool follow)
        {
            List<Symbol> list = new List<Symbol>();

            foreach (Symbol s in symbols)
            {
                string token = s.Token;
                if (IsCorner(token))
                {
                    Match m = _regexDirection.Match(token);
                    if (m.Success)
                    {
                        string corner = _regexDirection.Replace(token, string.Empty);
                        Symbol newSymbol = new Symbol(s.Class, follow ? m.Value + corner : corner + m.Value);
                        list.Add(newSymbol);
                    }
                    else
                        list.Add(s);
                }
                else
                    list.Add(s);
            }
            // Tokens are rejoined with single spaces, so the input's original spacing is not kept.
            return string.Join(@" ", list.ConvertAll(s => s.Token).ToArray());
        }

        /// <summary>
        /// Splits the symbols into chunks, each ending at a Link-category symbol. Each chunk is
        /// reordered alone and the link is put back after it. For [A, B, Link, C], the first pass
        /// takes GetRange(0, 2) = [A, B] and adds Link; the second finds no link, sets linkEndIndex
        /// to 3 and takes GetRange(3, 1) = [C].
        /// </summary>
        public static string Adjust(List<Symbol> symbols, string cat1, string cat2, bool cat1follow)
        {
            List<Symbol> final = new List<Symbol>();
            int startIndex = 0;

            while (startIndex < symbols.Count)
            {
                // take one chunk
                int linkIndex = IndexOfNextCategory(symbols, "Link", startIndex);
                int linkEndIndex;
                Symbol linkSymbol;
                // if link exists
                if (linkIndex >= 0)
                {
                    linkEndIndex = linkIndex;
                    linkSymbol = symbols[linkIndex];
                }
                else
                {
                    linkEndIndex = symbols.Count - 1;
                    linkSymbol = null;
                }

                // remove a chunk from main list and adjust it
                List<Symbol> adjusted = AdjustChunk(
                    symbols.GetRange(startIndex, linkEndIndex - startIndex + (linkSymbol == null ? 1 : 0)),
                    cat1, cat2, cat1follow);
                final.AddRange(adjusted);

                if (linkIndex >= 0)
                    final.Add(linkSymbol);

                startIndex = linkEndIndex + 1;
            }

            return string.Join(" ", final.ConvertAll(s => s.Token).ToArray());
        }

        /// <summary>
        /// Works on the GetRange copy in place. With cat1follow, each cat1 symbol not already after
        /// a cat2 moves just after the next cat2; otherwise each cat1 not already before a cat2
        /// moves just before the previous one. With cat1follow false, [Turn, Difficulty] becomes
        /// [Difficulty, Turn].
        /// </summary>
        private static List<Symbol> AdjustChunk(List<Symbol> symbols, string cat1, string cat2, bool cat1follow)
        {
            // Each move is one Insert plus one RemoveAt, so the count and this end index stay
            // valid.
            int end = symbols.Count - 1;
            for (int i = 0; i < symbols.Count; ++i)
            {
                var s = symbols[i];
                if (s.IsCategory(cat1))
                {
                    if (cat1follow)
                    {
                        // When cat1 must follow cat2 and is not already right after one, it moves
                        // just past the next cat2. Insert comes before RemoveAt, so index i is
                        // still the original item. After the move the next element has shifted
                        // into i, so i is looked at again; the moved symbol may be met again later.
                        if (i == 0 || !symbols[i - 1].IsCategory(cat2))
                        {
                            // cat2 not found before
                            int catIndex = IndexOfNextCategory(symbols, cat2, i + 1);
                            // The search starts at i + 1, so any hit is above 0; -1 leaves the
                            // symbol where it is.
                            if (catIndex > 0)
                            {
                                symbols.Insert(catIndex + 1, s);
                                symbols.RemoveAt(i);
                                --i;
                            }
                        }
                    }
                    else
                    {
                        if (i == end || !symbols[i + 1].IsCategory(cat2))
                        {
                            // cat2 not found after
                            int catIndex = IndexOfPreviousCategory(symbols, cat2, i - 1);
                            if (catIndex >= 0)
                            {
                                // Inserting before i pushes the original to i + 1, which is then
                                // removed; the next pass reaches the element that followed it, so
                                // nothing is skipped.
                                symbols.Insert(catIndex, s);
                                symbols.RemoveAt(i + 1);
                            }
                        }
                    }
                }
            }
            return symbols;
        }

        /// <summary>
        /// With replaceInTurns, the symbol also matches when it carries a digit run on the side
        /// DifficultiesFollow sets, so with DifficultiesFollow false and symbol "L" the token "3L"
        /// becomes "3" plus the replacement.
        /// </summary>
        public static string ReplaceToken(string input, string symbol, string replacement, bool replaceInTurns = false)
        {
            var escapedSymbol = Regex.Escape(symbol);
            var turnFormat = DifficultiesFollow ? "{0}[0-9]*" : "[0-9]*{0}";
            var pattern = replaceInTurns ? string.Format(turnFormat, escapedSymbol) : escapedSymbol;
            // The lookarounds require whitespace or a string edge around the match, so a symbol
            // inside a longer word is left alone. They consume no space, so in "L L" both tokens
            // are replaced.
            var regex = $@"(?<=^|\s){pattern}(?=\s|$)";
            // Replaces the raw symbol text inside each match, which keeps a turn's digits.
            return Regex.Replace(input, regex, m => m.ToString().Replace(symbol, replacement));
        }

        /// <summary>
        /// Both scans return the first index in their direction, or -1; a start of -1 in
        /// IndexOfPreviousCategory returns -1 at once.
        /// </summary>
        private static int IndexOfNextCategory(List<Symbol> symbols, string category, int start)
        {
            for (int i = start; i < symbols.Count; ++i)
                if (symbols[i].IsCategory(category))
                    return i;
            return -1;
        }

        private static int IndexOfPreviousCategory(List<Symbol> symbols, string category, int start)
        {
            for (int i = start; i >= 0; --i)
                if (symbols[i].IsCategory(category))
                    return i;
            return -1;
        }

        /// <summary>
        /// The pattern is not anchored, but requiring the match length to equal the token length
        /// makes it cover the whole token.
        /// </summary>
        public static bool IsCorner(string symbol)
        {
            Match m = DifficultiesFollow
                ? _regexCornerDirectionFirst.Match(symbol)
                : _regexCornerNumberFirst.Match(symbol);
            return m.Success && m.Length == symbol.Length;
        }

        /// <summary>
        /// Does nothing while BasicNotation is null. Escaping lets symbols containing regex
        /// metacharacters match literally; rerun this after the notation's symbols change.
        /// </summary>
        public static void PrepareRegexes()
        {
            if (BasicNotation == null)
                return;

            var directionLeft = BasicNotation[BasicNotation.IndexOf(@"Direction.Left")].Value;
            var directionRight = BasicNotation[BasicNotation.IndexOf(@"Direction.Right")].Value;
            var opens = BasicNotation[BasicNotation.IndexOf(@"Link2.Opens")].Value;
            var tightens = BasicNotation[BasicNotation.IndexOf(@"Link2.Tightens")].Value;

            var directionRegex = $@"{Regex.Escape(directionLeft)}|{Regex.Escape(directionRight)}";
            var cornerNumberFirstRegex = $@"[0-9]+({Regex.Escape(directionLeft)}|{Regex.Escape(directionRight)})";
            var cornerDirectionFirstRegex = $@"({Regex.Escape(directionLeft)}|{Regex.Escape(directionRight)})[0-9]+";

            _regexCornerDirectionFirst = new Regex(cornerDirectionFirstRegex, RegexOptions.Compiled);
            _regexDirection = new Regex(directionRegex, RegexOptions.Compiled);
            _regexCornerNumberFirst = new Regex(cornerNumberFirstRegex, RegexOptions.Compiled);
            // The pattern needs one whitespace character after the symbol and then optional
            // digits, so with IsOpensOrTightens's full-length test, "<opens> 2" passes but the
            // bare symbol does not.
            _regexOpensTightens = new Regex("(" + Regex.Escape(opens) + "|" + Regex.Escape(tightens) + @")\s[0-9]*", RegexOptions.Compiled);
        }

        public static bool IsDifficulty(string symbol)
        {
            Match m = _regexDifficulty.Match(symbol);
            // The digit run must start at 0 and span the token, so "12" passes and "12a" fails.
            return m != null && m.Index == 0 && m.Length == symbol.Length;
        }

        public static bool IsOpensOrTightens(string tagName)
        {
            Match m = _regexOpensTightens.Match(tagName);
            return m != null && m.Index == 0 && m.Length == tagName.Length;
        }

        public static bool IsReserved(string tagName)
        {
            foreach (var tag in ReservedTags)
                if (tag.Equals(tagName, StringComparison.InvariantCultureIgnoreCase))
                    return true;
            return false;
        }

        /// <summary>
        /// Parses the trimmed text through GetSymbols and, on success, returns the input untrimmed.
        /// If parsing throws, for instance when BasicNotation is null, the message is shown and the
        /// trimmed text is returned.
        /// </summary>
        public static string Translate(string expr, Dictionary<string, string> fromNotation)
        {
            string origExpr = expr;
            try
            {
                expr = expr.Trim();
                foreach (Symbol s in GetSymbols(expr))
                {
                }
                return origExpr;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Strings.Error);
                return expr;
            }
        }
    }
}

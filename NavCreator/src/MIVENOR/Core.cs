using System;
using System.Linq;
using NavCreator;

namespace MIVENOR
{
    public static class Core
    {
        /// <summary>
        /// One line per token of the tag, with the symbol class Notation finds for it, for example
        /// "left: Direction.Left". A token that is neither a symbol, a corner nor a number shows
        /// "?". Needs a loaded project, because the classes come from Notation.BasicNotation.
        /// </summary>
        public static string GetExplanation(string tag)
        {
            var lines = Notation.GetSymbols(tag)
                .Select(s => s.Token + ": " + (s.IsCategory("Unknown") ? "?" : s.Class));
            return string.Join(Environment.NewLine, lines);
        }
    }
}

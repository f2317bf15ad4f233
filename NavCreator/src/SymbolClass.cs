/*
 * Splits dotted class strings into parts and pairs a token with its class, matching a category by
 * the prefix before a dot.
 */
using System;

namespace NavCreator
{
    class SymbolClass
    {
        string _cls;

        public string Type
        {
            // Type is the text before the first dot, and Name is the text between the first and
            // second dots. "A.B.C" gives Type "A" and Name "B". With no dot, Name throws
            // IndexOutOfRangeException.
            get { return _cls.Split('.')[0]; }
        }
        public string Name
        {
            get { return _cls.Split('.')[1]; }
        }

        public SymbolClass(string cls)
        {
            _cls = cls;
        }
    }

    class Symbol // Un token e la sua classe
    {
        public string Class { get; private set; }
        public string Token { get; private set; }
        public Symbol(string cls, string token)
        {
            Class = cls;
            Token = token;
        }

        public bool IsCategory(string category)
        {
            // Appending the dot makes "A" match "A.B" but not "AB.C". A null Class returns false.
            return Class != null && Class.StartsWith(category + ".");
        }
    }
}

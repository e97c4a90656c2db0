/*
 * An immutable value for one message placeholder, with flags for translating it through a
 * localizer and lowercasing it; both flags stay false unless passed in.
 */
using System;

namespace Sky.NetCore.Exception
{
    public class ExceptionKeyword
    {
        public string Keyword { get; }
        public bool Localizable { get; }
        public bool ToLowerCase { get; }

        public ExceptionKeyword(string keyword)
        {
            Keyword = keyword;            
        }

        /// <summary>
        /// Numbers and dates are turned into text once, at construction, using the current
        /// culture's default ToString format.
        /// </summary>
        public ExceptionKeyword(int keyword)
        {
            Keyword = keyword.ToString();
        }
        public ExceptionKeyword(decimal keyword)
        {
            Keyword = keyword.ToString();
        }

        public ExceptionKeyword(DateOnly keyword)
        {
            Keyword = keyword.ToString();
        }

        public ExceptionKeyword(DateTime keyword)
        {
            Keyword = keyword.ToString();
        }
        public ExceptionKeyword(string keyword, bool localizable) {
            Keyword = keyword;
            Localizable = localizable;
        }
        public ExceptionKeyword(string keyword, bool localizable, bool toLowerCase) {
            Keyword = keyword;
            Localizable = localizable;
            ToLowerCase = toLowerCase;
        }
    }
}

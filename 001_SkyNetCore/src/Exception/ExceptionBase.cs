/*
 * Abstract exception carrying an error type string, which defaults to BUSINESS_RULE, a stored
 * source and a list of message keywords; Error's ExceptionBase constructors copy all three. The
 * keyword list is created lazily, so readers never get null.
 */
using System;
using System.Collections.Generic;

namespace Sky.NetCore.Exception
{
    public abstract class ExceptionBase : System.Exception
    {
        public string Type { get; set; } = "BUSINESS_RULE";

        private List<ExceptionKeyword> exceptionKeyWords;

        public List<ExceptionKeyword> ExceptionKeyWords
        {
            get
            {
                if(exceptionKeyWords == null)
                {
                    exceptionKeyWords = new List<ExceptionKeyword>();
                }
                return exceptionKeyWords;
            }
            set
            {
                // The first assignment keeps the given list itself; later assignments append its
                // items, so an existing list is never replaced.
                if(exceptionKeyWords == null)
                {
                    exceptionKeyWords = value;
                }
                else
                {
                    exceptionKeyWords.AddRange(value);
                }
                
            }
        }


        public ExceptionBase(string source, string errorMessage, List<ExceptionKeyword> exceptionKeyWords) : base(errorMessage) {
            this.Source = source;            
            this.ExceptionKeyWords = exceptionKeyWords;
        }

        public ExceptionBase(string source, string errorMessage) : base(errorMessage)
        {
            this.Source = source;
        }

        /// <summary>
        /// Kept as a plain stored value, so Source returns exactly what was assigned.
        /// </summary>
        public override string Source {
            get; set; }
    }
}

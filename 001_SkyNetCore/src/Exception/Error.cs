/*
 * Represents an application error as a typed message template whose numbered placeholders are
 * filled from a keyword list, optionally localized, and converts it to and from a delimited string
 * for transport. Constructors record the type, source and template; reading Message runs
 * GetLocalizedMessage, which lowercases and, when a localizer is set, translates keywords and the
 * template before formatting. Serialize fills keyword values into the template but leaves each
 * wrapped in braces. Deserialize pulls those values back out with GetEmbeddedKeywords and
 * renumbers the braces with RemoveKeywordsEmbeddedInBraces, so a round trip restores a numbered
 * template plus keywords. Static factory methods build the common validation, not-found and in-use
 * errors from fixed templates.
 */
using Newtonsoft.Json;
using Sky.NetCore.Model;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Text.RegularExpressions;
using NewtonsoftJsonSerializer = Newtonsoft.Json.JsonSerializer;

namespace Sky.NetCore.Exception
{
    public class Error : ValueObject
    {
        /// <summary>
        /// Values for the template's numbered placeholders, in order: entry 0 fills {0}, entry 1
        /// fills {1}. Only this class can replace the list; constructors append to it.
        /// </summary>
        internal List<ExceptionKeyword> MessageKeywords { get; private set; }
        = new List<ExceptionKeyword>();

        /// <summary>
        /// The raw template, e.g. "Value must be between {0} and {1}". Message and Serialize both
        /// read from it, and the Message setter replaces it without touching the keywords.
        /// </summary>
        private string _messagePlaceholder;
        /// <summary>
        /// Stored unlocalized; the Source getter maps it through the localizer on each read, using
        /// this value as the lookup key.
        /// </summary>
        private string _source;
        
        /// <summary>
        /// When null, every localization step is skipped and text is used as written.
        /// </summary>
        private Microsoft.Extensions.Localization.IStringLocalizer _stringLocalizer = null;

        /// <summary>
        /// Delimiter between the serialized fields; Deserialize splits on the same value.
        /// </summary>
        private const string Separator = "||";
        
        public Error(ErrorType type, string source, string message)
        {
            // Only BUSINESS_RULE keeps its own name; any other ErrorType value is stored as
            // INTERNAL_SERVER_ERROR.
            Type = type == ErrorType.BUSINESS_RULE ? "BUSINESS_RULE" : "INTERNAL_SERVER_ERROR";
            _source = source;
            _messagePlaceholder = message;
        }

        /// <summary>
        /// Defaults the type to BUSINESS_RULE.
        /// </summary>
        public Error(string source, string message): this(ErrorType.BUSINESS_RULE, source, message)
        {
        }

        public Error(ErrorType type, string source, string message, Microsoft.Extensions.Localization.IStringLocalizer stringLocalizer): this(type, source, message)
        {
            this._stringLocalizer = stringLocalizer;
        }

        public Error(string source, string message, Microsoft.Extensions.Localization.IStringLocalizer stringLocalizer): this(source, message)
        {
            this._stringLocalizer = stringLocalizer;
        }

        public Error(ErrorType type, string source, string message, List<ExceptionKeyword> messageKeywords): this(type, source, message)
        {
            // The items are copied into this error's own list, so later additions to the caller's
            // list do not reach it; a null list makes AddRange throw ArgumentNullException.
            this.MessageKeywords.AddRange(messageKeywords);
        }

        public Error(string source,string message,List<ExceptionKeyword> messageKeywords) : this(source, message)
        {            
            this.MessageKeywords.AddRange(messageKeywords);
        }

        public Error(ErrorType type, string source, string message, List<ExceptionKeyword> messageKeywords, Microsoft.Extensions.Localization.IStringLocalizer stringLocalizer): this(type, source, message, messageKeywords)
        {
            this._stringLocalizer = stringLocalizer;
        }

        public Error(string source, string message, List<ExceptionKeyword> messageKeywords, Microsoft.Extensions.Localization.IStringLocalizer stringLocalizer): this(source, message, messageKeywords)
        {
            this._stringLocalizer = stringLocalizer;
        }
        
        /// <summary>
        /// The INTERNAL_SERVER_ERROR passed along is replaced right after by the exception's own
        /// Type string, copied as is. ExceptionKeyWords cannot be null here because its getter
        /// creates an empty list.
        /// </summary>
        public Error(ExceptionBase e): this(ErrorType.INTERNAL_SERVER_ERROR, e.Source, e.Message, e.ExceptionKeyWords)
        {
            Type = e.Type;
        }

        public Error(ExceptionBase e, Microsoft.Extensions.Localization.IStringLocalizer stringLocalizer): this(e)
        {
            this._stringLocalizer = stringLocalizer;
        }

        /// <summary>
        /// A null exception Source becomes an empty string. No keywords are given, so when Message
        /// is read, any brace-enclosed text in the exception message is treated as embedded values.
        /// </summary>
        public Error(System.Exception e) : this(ErrorType.INTERNAL_SERVER_ERROR, e.Source ?? "", e.Message)
        {
        }

        public Error(System.Exception e, Microsoft.Extensions.Localization.IStringLocalizer stringLocalizer) : this(e)
        {
            this._stringLocalizer = stringLocalizer;
        }

        /// <summary>
        /// Constructors store "BUSINESS_RULE" or "INTERNAL_SERVER_ERROR", but the ExceptionBase
        /// path and this setter accept any text, which Serialize writes out verbatim.
        /// </summary>
        public string Type { get; set; }

        public string Source { 
            get
            {
                // Localized on every read only when both the localizer and the source are present;
                // the stored source is never overwritten by the translation.
                if (_stringLocalizer != null && _source is not null)
                {
                    return _stringLocalizer[_source];
                }
                return _source;
            } 
            set 
            {
                this._source = value;
            } 
        }

        /// <summary>
        /// Reading formats and, with a localizer, translates on every access; a null template
        /// yields an empty string rather than null.
        /// </summary>
        [System.ComponentModel.DataAnnotations.Required]
        public string Message
        {
            get
            {
                return this.GetLocalizedMessage();
            }

            set
            {
                // Replaces only the template; the existing keywords stay, so a new template should
                // use the same placeholder numbering.
                _messagePlaceholder = value;
            }
        }

        /// <summary>
        /// Excluded from System.Text.Json output and not written by Serialize, so it does not
        /// survive a round trip; some factory methods below set it.
        /// </summary>
        [System.Text.Json.Serialization.JsonIgnore]
        public HttpStatusCode? HttpStatusCode { get; set; }

        public Microsoft.Extensions.Localization.IStringLocalizer StringLocalizer
        {
            // Settable from outside but readable only inside the class.
            private get => this._stringLocalizer;
            set => this._stringLocalizer = value;
        }

        // serialize the error object to a string format so it can be transferred over a service bus topic
        
        // this file also contains the reverse operation to deserialize the string back into an error object

        protected override IEnumerable<IComparable> GetEqualityComponents()
        {
            // The rendered Message is the only component yielded, so type, source and status code
            // are not among the equality components.
            yield return Message;
        }

        /// <summary>
        /// Builds "$$SERIALIZED$$||Type||Source||message" with keyword values filled in but still
        /// wrapped in braces. Example: template "Value must be between {0} and {1}" with keywords 5
        /// and 10 becomes "Value must be between [[{0}]] and [[{1}]]", formats to "Value must be
        /// between [[5]] and [[10]]", and ends as "Value must be between {5} and {10}"; Deserialize
        /// later recovers 5 and 10 from those braces.
        /// </summary>
        public string Serialize()
        {
            var keywords = Array.Empty<string>();
            var serialized = _messagePlaceholder ?? string.Empty;

            //Remove any double or triple braces, if they are present, as they will cause a FormatException in string.Format
            serialized = RemoveDoubleBraces(serialized);

            // soon as soon as an error message has '{' or '}', the serialized message will contain a string of the form “[[" or "]]", respectively
            // for example, for the validation method "must be between {min} and {max}", the serialized message will be converted to "must be between [[{min}]] and [[{max}]]"
            serialized = serialized.Replace("{", "[[{").Replace("}", "}]]");

            if (MessageKeywords.Count >= 0)
            {
                // Keywords are lowercased where flagged but never localized here, so raw values
                // travel and the Localizable flag is not carried in the output.
                keywords = MessageKeywords.Select(x => x.ToLowerCase ? x.Keyword.ToLower() : x.Keyword).ToArray();
            }

            try
            {
                // If the template has more placeholders than keywords, or a non-numeric one such
                // as {min}, string.Format throws and the wrapped text is kept unformatted; the
                // next step then turns "[[{min}]]" into "{{min}}", which Deserialize collapses
                // back to "{min}".
                serialized = string.Format(serialized, keywords);
            }
            catch (System.Exception)
            {

            }

            // Turns the markers back into braces so each filled value sits inside {...}: "[[5]]"
            // becomes "{5}".
            serialized = serialized.Replace("[[", "{").Replace("]]", "}");

            // Source is read through its getter, so it is already translated when a localizer is
            // set, and a null source is written as an empty field between the separators.
            return $"$$SERIALIZED$${Separator}{Type}{Separator}{Source}{Separator}{serialized}";
        }

        /// <summary>
        /// Picks keyword values, translates the template, then formats. Example: keywords ("Order",
        /// localizable) and 3 on "{0}: record not found. Id: {1}" become [localizer["Order"], "3"];
        /// the template itself is looked up as a key, and with a localizer that returns keys
        /// unchanged the result is "Order: record not found. Id: 3".
        /// </summary>
        private string GetLocalizedMessage()
        {
            if (_messagePlaceholder == null) { return string.Empty; }

            string[] keywords = Array.Empty<string>();
            string message = _messagePlaceholder;

            if (MessageKeywords.Count > 0)
            {
                if (_stringLocalizer != null)
                {
                    // With ToLowerCase set, the lowered text is also the localizer key, so a
                    // resource must be keyed by the lowercase form to be found.
                    keywords = MessageKeywords.Select(x => x.ToLowerCase ? (x.Localizable ? _stringLocalizer[x.Keyword.ToLower()] :  x.Keyword.ToLower())  : (x.Localizable ?  _stringLocalizer[x.Keyword] : x.Keyword) ).ToArray();
                }
                else
                {
                    keywords = MessageKeywords.Select(x => x.ToLowerCase ? x.Keyword.ToLower() : x.Keyword).ToArray();
                }
            }
            else
            {
                // Without a keyword list, values written inside braces are taken as keywords and
                // replaced by numbered placeholders: "Key {abc} missing" gives keywords ["abc"]
                // and template "Key {0} missing", which formats back to "Key abc missing" with the
                // braces gone.
                keywords = GetEmbeddedKeywords(message);                
                message = RemoveKeywordsEmbeddedInBraces(message);
            }
            // The template is translated after renumbering, so the resource key is the numbered
            // form, not the text with values inlined.
            if (_stringLocalizer != null)
            {
                message = _stringLocalizer[message];
            }

            try
            {
                // On a format failure, such as placeholders beyond the keyword count, the
                // unformatted, possibly translated template is returned instead.
                message = string.Format(message, keywords);
            }
            catch (System.Exception)
            {

            }

            return message;
        }

        /// <summary>
        /// Rebuilds an Error from Serialize output. Example:
        /// "$$SERIALIZED$$||BUSINESS_RULE||Name||{Name}: value is required" splits into four parts,
        /// giving keyword "Name" and template "{0}: value is required". The resulting Type is
        /// always one of the two standard names, even if the sender held a custom string.
        /// </summary>
        public static Error Deserialize(string serialized, Microsoft.Extensions.Localization.IStringLocalizer stringLocalizer = null)
        {
            // A null input is rejected with a plain System.Exception rather than producing an
            // empty error.
            if(serialized == null) throw new System.Exception("Invalid error serialization, error has no message.");            

            // if the serialized message is "A non-empty request body is required." then return a business rule error
            if(serialized == "A non-empty request body is required.")
            {
                // The source is empty, and the caller's localizer is passed on so the fixed text
                // can be translated.
                return new Error(ErrorType.BUSINESS_RULE, "", "Invalid input value", stringLocalizer);
            }

            // StringSplitOptions.None keeps empty fields, so an empty source still occupies its
            // slot and the part indexes stay fixed.
            var parts = serialized.Split(new string[] { Separator }, StringSplitOptions.None);

            // The first part must equal the prefix exactly; anything else throws with the whole
            // input quoted in the message.
            if (parts.Length == 0 || parts[0] != "$$SERIALIZED$$")
            {
                throw new System.Exception("Invalid error serialization: '" + serialized + "'");
            }

            if (parts.Length < 4)
            {
                // With fewer than four parts, the whole input, prefix included, becomes the
                // message of a business-rule error with no source.
                return new Error(ErrorType.BUSINESS_RULE, null, serialized, stringLocalizer);
            }

            ErrorType type;

            // Matched by name or by the string "2"; every other value, including an empty or
            // custom one, falls back to BUSINESS_RULE.
            switch (parts[1])
            {
                case "2":
                case "INTERNAL_SERVER_ERROR":
                    type = ErrorType.INTERNAL_SERVER_ERROR;
                    break;
                default:
                    type = ErrorType.BUSINESS_RULE;
                    break;
            }

            // Collapses doubled braces first, because the keyword pattern accepts '{' inside a
            // match: left as is, "{{min}" would yield the keyword "{min" instead of "min".
            var messagePlaceholder = RemoveDoubleBraces(parts[3]);
            string[] keywords = GetEmbeddedKeywords(messagePlaceholder);
            List<ExceptionKeyword> messageKeywords = new List<ExceptionKeyword>();
            
            foreach(string ky in keywords)
            {
                // Created with the string constructor, so these keywords are neither localized nor
                // lowercased when the message is rendered.
                messageKeywords.Add(new ExceptionKeyword(ky));
            }

            messagePlaceholder = RemoveKeywordsEmbeddedInBraces(messagePlaceholder);

            // The source is passed as received; if the sender had translated it, the receiver's
            // localizer looks up that translated text as its key.
            return new Error(type, parts[2], messagePlaceholder, messageKeywords, stringLocalizer);
        }

        /// <summary>
        /// This method removes keywords from the message that are embedded between two '{}' (curly brackets), along with remains of the '{}'(curly brackets)
        /// </summary>
        /// <param name="input">A string that is part of the message</param>
        /// <returns>A string that contains the message with keywords previously embedded between '{}' replaced with placeholders</returns>
        private static string RemoveKeywordsEmbeddedInBraces(string input)
        {
            // Each match is replaced where it stands, in order, so a value that looks like a
            // placeholder already ("{0}") is not renumbered again.
            var i = 0;
            // Example: "Between {5} and {10}" becomes "Between {0} and {1}"; an empty pair "{}"
            // also receives a number.
            return Regex.Replace(input, "\\{([^}]*)\\}", m => $"{{{i++}}}");
        }

        /// <summary>
        /// Returns the text inside each brace pair in order, e.g. "Id {42} in {x}" gives
        /// ["42","x"], or "{42}" and "{x}" when getWithBraces is true. The pattern matches the one
        /// used for renumbering, so keyword i pairs with placeholder {i}.
        /// </summary>
        private static string[] GetEmbeddedKeywords(string input, bool getWithBraces = false)
        {
            // Define the regular expression pattern
            var pattern = "\\{([^}]*)\\}";

            // Search for matches in the input string
            var matches = Regex.Matches(input, pattern);

            // Iterate through the matches
            if (matches == null || matches.Count == 0) return Array.Empty<string>();

            var arr = new string[matches.Count];

            for (var i = 0; i < matches.Count; i++)
            {
                var replacementValue = matches[i].ToString();
                // Drops the first and last characters, the opening and closing brace of the match.
                if (!getWithBraces) replacementValue = replacementValue.Substring(1, replacementValue.Length - 2);
                arr[i] = replacementValue;
            }

            return arr;
        }

        /// <summary>
        /// Collapses each run of two or more '{' into one, then does the same for '}', repeating
        /// until no run remains; single braces are left alone. Example: "{{{x}}}" becomes "{x}".
        /// </summary>
        private static string RemoveDoubleBraces(string input)
        {
            var message = input;

            var pattern = @"(\{\{+)";
            while (Regex.IsMatch(message, pattern))
            {
                message = Regex.Replace(message, pattern, m => "{");
            }

            pattern = @"(\}\}+)";
            while (Regex.IsMatch(message, pattern))
            {
                message = Regex.Replace(message, pattern, m => "}");
            }

            return message;
        }

        /// <summary>
        /// Example: ["A","B"] gives ["'A'","'B'"]; callers join the result with "," to form
        /// "'A','B'".
        /// </summary>
        private static string[] WrapWithSingleQuotes(string[] array)
        {
            string[] result = new string[array.Length];

            for (int i = 0; i < array.Length; i++)
            {
                result[i] = "'" + array[i] + "'";
            }

            return result;
        }
        #region FACTORY METHODS TO CREATE COMMON ERRORS        

        /// <summary>
        /// Status 401, with a null source; built through the two-argument constructor, so Type is
        /// BUSINESS_RULE.
        /// </summary>
        public static Error UnauthorizedError()
        {
            var err = new Error(null, "Unauthorized")
            {
                HttpStatusCode = System.Net.HttpStatusCode.Unauthorized
            };

            return err;
        }

        /// <summary>
        /// A call with no arguments binds here, not to the overload below whose parameters are all
        /// optional, because C# prefers the candidate that needs no default values. This one uses
        /// the two-argument constructor, so Type reads BUSINESS_RULE while the status is 500.
        /// </summary>
        public static Error InternalServerError()
        {
            var err = new Error(null, "Internal server error")
            {
                HttpStatusCode = System.Net.HttpStatusCode.InternalServerError
            };

            return err;
        }

        public static Error InternalServerError(string message = null, string source = null, Microsoft.Extensions.Localization.IStringLocalizer stringLocalizer = null)
        {
            // A null message falls back to the default text; Type here is INTERNAL_SERVER_ERROR.
            message = message ?? "Internal server error";

            var err = new Error(ErrorType.INTERNAL_SERVER_ERROR, source, message, stringLocalizer)
            {
                HttpStatusCode = System.Net.HttpStatusCode.InternalServerError
            };
            return err;
        }

        public static Error BadRequest(Microsoft.Extensions.Localization.IStringLocalizer stringLocalizer = null)
        {
            // No HttpStatusCode is set, unlike the not-found and server-error factories.
            return new Error(ErrorType.BUSINESS_RULE, null, "Invalid operation", stringLocalizer);
        }

        public static Error ValueInvalid(string source)
        {
            return new Error(source, "Value is invalid");
        }

        public static Error ValueRequired(string source)
        {
            return new Error(source, "Value is required");
        }

        public static Error LengthInvalid(string source, int max, int current)
        {
            var messageKeyWords = new List<ExceptionKeyword>();
            // Keywords are positional: max fills {0} and current fills {1}, both stored as their
            // text form.
            messageKeyWords.Add(new ExceptionKeyword(max));
            messageKeyWords.Add(new ExceptionKeyword(current));
            return new Error(source, "The length of value must be {0} characters. It has {1} character(s)", messageKeyWords);
        }

        public static Error LengthInvalid(string source, int min, int max, int current)
        {
            var messageKeyWords = new List<ExceptionKeyword>();
            messageKeyWords.Add(new ExceptionKeyword(min));
            messageKeyWords.Add(new ExceptionKeyword(max));
            messageKeyWords.Add(new ExceptionKeyword(current));
            // Three positional values: min, max, then current, e.g. 2, 10, 12 gives "Value must be
            // between 2 and 10 characters. It has 12 character(s)".
            return new Error(source, "Value must be between {0} and {1} characters. It has {2} character(s)", messageKeyWords);
        }

        public static Error CollectionTooSmall(string source, int min, int current)
        {
            var messageKeyWords = new List<ExceptionKeyword>();
            messageKeyWords.Add(new ExceptionKeyword(min));            
            messageKeyWords.Add(new ExceptionKeyword(current));
            return new Error(source, "List must contain at least {0} items. It contains {1} item(s)", messageKeyWords);
        }

        public static Error CollectionTooLarge(string source, int max, int current)
        {
            var messageKeyWords = new List<ExceptionKeyword>();
            messageKeyWords.Add(new ExceptionKeyword(max));
            messageKeyWords.Add(new ExceptionKeyword(current));
            return new Error(source, "List should not have more than {0} items. It contains {1} item(s)", messageKeyWords);
        }

        public static Error IdInvalid(string source, int id)
        {
            var messageKeyWords = new List<ExceptionKeyword>();
            messageKeyWords.Add(new ExceptionKeyword(id));            
            // The id is inserted as given, so negative or zero values appear in the text
            // unchanged.
            return new Error(source, "Invalid Id value, Id must be a non-zero positive integer. Id: {0}", messageKeyWords);
        }

        public static Error FormatInvalid(string source, string value, string Correctformat)
        {
            var messageKeyWords = new List<ExceptionKeyword>();
            messageKeyWords.Add(new ExceptionKeyword(value));
            messageKeyWords.Add(new ExceptionKeyword(Correctformat));
            // The source is concatenated into the template itself, so the template, and with it
            // the localizer key, differs for each source.
            return new Error(source, "Invalid format for " + source +  ". Current value: {0} does not match the expected format: {1}",messageKeyWords);
        }

        public static Error IdInvalid(string source, int[] ids)
        {
            var messageKeyWords = new List<ExceptionKeyword>();            
            // All ids form a single keyword: [3,7] becomes "3,7".
            messageKeyWords.Add(new ExceptionKeyword(String.Join(",", ids)));
            return new Error(source, "Invalid Id(s) value, Id must be a non-zero positive integer. Id(s): {0}", messageKeyWords);
        }

        public static Error ValueOutOfRange(string source, int min, int max)
        {
            var messageKeyWords = new List<ExceptionKeyword>();
            messageKeyWords.Add(new ExceptionKeyword(min));
            messageKeyWords.Add(new ExceptionKeyword(max));
            return new Error(source, "Value must be between {0} and {1}", messageKeyWords);
        }

        public static Error ValueTooSmall(string source, int min)
        {
            var messageKeyWords = new List<ExceptionKeyword>();
            messageKeyWords.Add(new ExceptionKeyword(min));
            return new Error(source, "Value must be greater or equal to {0}", messageKeyWords);
        }

        public static Error ValueTooSmall(string source, string fieldName, int min)
        {
            var messageKeyWords = new List<ExceptionKeyword>();
            // The field name is marked localizable, so it is translated when Message is read with
            // a localizer, while min is inserted as is.
            messageKeyWords.Add(new ExceptionKeyword(fieldName, true));
            messageKeyWords.Add(new ExceptionKeyword(min));
            return new Error(source, "{0} value must be greater or equal to {1}", messageKeyWords);
        }

        public static Error ValueTooLarge(string source, int max)
        {
            var messageKeyWords = new List<ExceptionKeyword>();
            messageKeyWords.Add(new ExceptionKeyword(max));
            return new Error(source, "Value should be less or equal to {0}", messageKeyWords);
        }

        public static Error ValueAlreadyExist(string source, string value)
        {
            var messageKeyWords = new List<ExceptionKeyword>();
            messageKeyWords.Add(new ExceptionKeyword(value));
            return new Error(source, "'{0}' already exists", messageKeyWords);
        }

        public static Error DateIntervalInvalid(string source) => new Error(source, "End date cannot be less than Start date");

        public static Error NestedSetValuesInvalid(string source)
        {
            return new Error(source, "Invalid nested sets, right extent should be greater than the left extent value.");
        }

        public static Error DateOutsidePeriod(string source, string periodName)
        {
            var messageKeyWords = new List<ExceptionKeyword>();
            messageKeyWords.Add(new ExceptionKeyword(periodName, true));
            // The period name is localizable and fills the only placeholder.
            return new Error(source, "Invalid operation, the date is outside the {0} dates.", messageKeyWords);
        }

        [Obsolete]
        public static Error InUse(string source, int id, string usedIn)
        {
            var messageKeyWords = new List<ExceptionKeyword>();
            messageKeyWords.Add(new ExceptionKeyword(usedIn, true));
            messageKeyWords.Add(new ExceptionKeyword(id));
            return new Error(source, "Already used in one or more '{0}'. Id: {1}", messageKeyWords);
        }

        [Obsolete]
        public static Error InUse(string source, int id, string[] usedIn)
        {
            string idList = "";
            var messageKeyWords = new List<ExceptionKeyword>();
            messageKeyWords.Add(new ExceptionKeyword(id));
            for (int i = 0; i < usedIn.Length; i++)
            {
                messageKeyWords.Add(new ExceptionKeyword(usedIn[i], true));
                // One quoted placeholder per table, numbered from 1 because {0} holds the id:
                // ["Orders","Items"] gives "Already used in one or more '{1}', '{2}'. Id: {0}".
                idList += $"'{{{i + 1}}}', ";
            }

            if (!string.IsNullOrEmpty(idList))
                idList = idList.Substring(0, idList.Length - 2);

            return new Error(source, $"Already used in one or more {idList}. Id: {{{0}}}", messageKeyWords);
        }

        [Obsolete]
        public static Error InUse(string source, int id, string usedInTable, string[] usedInRecords)
        {
            var quotedUsedInRecords = WrapWithSingleQuotes(usedInRecords);
            var messageKeyWords = new List<ExceptionKeyword>();
            messageKeyWords.Add(new ExceptionKeyword(usedInTable, true));
            // The quoted records are joined into one keyword filling {1}; the id follows at {2}.
            messageKeyWords.Add(new ExceptionKeyword(String.Join(",", quotedUsedInRecords)));
            messageKeyWords.Add(new ExceptionKeyword(id));
            return new Error(source, "Already used in the following {0}: {1}. Id: {2}", messageKeyWords);
        }

        [Obsolete]
        public static Error InUse(string source, string name, string usedIn)
        {
            var messageKeyWords = new List<ExceptionKeyword>();
            messageKeyWords.Add(new ExceptionKeyword(usedIn, true));
            messageKeyWords.Add(new ExceptionKeyword(name));
            return new Error(source, "Already used in one or more '{0}'. Name: {1}", messageKeyWords);
        }

        [Obsolete]
        public static Error InUse(string source, string name, string[] usedIn)
        {
            string idList = "";
            var messageKeyWords = new List<ExceptionKeyword>();
            messageKeyWords.Add(new ExceptionKeyword(name));
            for (int i = 0; i < usedIn.Length; i++)
            {
                // Same layout as the id overload, with the name at {0} and tables from {1} on.
                messageKeyWords.Add(new ExceptionKeyword(usedIn[i], true));
                idList += $"'{{{i + 1}}}', ";
            }

            if (!string.IsNullOrEmpty(idList))
                idList = idList.Substring(0, idList.Length - 2);

            return new Error(source, $"Already used in one or more {idList}. Name: {{{0}}}", messageKeyWords);
        }


        public static Error InUse(string source, string fieldName, string fieldValue, string usedInTable, string usedInRecord)
        {

            var messageKeyWords = new List<ExceptionKeyword>();
            // Field and table names are localizable; the field value and record are inserted
            // exactly as given.
            messageKeyWords.Add(new ExceptionKeyword(fieldName, true));
            messageKeyWords.Add(new ExceptionKeyword(fieldValue));
            messageKeyWords.Add(new ExceptionKeyword(usedInTable, true));
            messageKeyWords.Add(new ExceptionKeyword(usedInRecord));
            return new Error(source, "{0}: {1} already used in {2}: {3}.", messageKeyWords);
        }

        public static Error InUse(string source, string fieldName, string fieldValue, string usedInTable, string[] usedInRecords)
        {
            var quotedUsedInRecords = WrapWithSingleQuotes(usedInRecords);
            var messageKeyWords = new List<ExceptionKeyword>();
            messageKeyWords.Add(new ExceptionKeyword(fieldName, true));
            messageKeyWords.Add(new ExceptionKeyword(fieldValue));
            messageKeyWords.Add(new ExceptionKeyword(usedInTable, true));
            // The records are quoted and joined into the single {3} keyword: ["A","B"] becomes
            // "'A','B'".
            messageKeyWords.Add(new ExceptionKeyword(String.Join(",", quotedUsedInRecords)));
            return new Error(source, "{0}: {1} already used in one or more {2}: {3}.", messageKeyWords);
        }

        public static Error InUse(string source, string fieldName, string usedInTable, string[] usedInRecords)
        {
            var quotedUsedInRecords = WrapWithSingleQuotes(usedInRecords);
            var messageKeyWords = new List<ExceptionKeyword>();
            messageKeyWords.Add(new ExceptionKeyword(fieldName, true));
            messageKeyWords.Add(new ExceptionKeyword(usedInTable, true));
            // Only two names plus the joined records; no field value appears in this message.
            messageKeyWords.Add(new ExceptionKeyword(String.Join(",", quotedUsedInRecords)));
            return new Error(source, "{0} already used in one or more {1}: {2}.", messageKeyWords);
        }

        public static Error AccessDenied(string source)
        {
            return new Error(source, "Access is denied");
        }

        public static Error EnumInvalid<TEnum>(string source, int id) where TEnum: Enumeration
        {
            var messageKeyWords = new List<ExceptionKeyword>();
            // The enum type's CLR name is the keyword and is not marked localizable, so it appears
            // untranslated.
            messageKeyWords.Add(new ExceptionKeyword(typeof(TEnum).Name));
            messageKeyWords.Add(new ExceptionKeyword(id));
            return new Error(source, "Invalid {0}. Id: {1}", messageKeyWords);
        }

        public static Error EnumInvalid<TEnum>(string source, string itemName) where TEnum : Enumeration
        {
            var messageKeyWords = new List<ExceptionKeyword>();
            messageKeyWords.Add(new ExceptionKeyword(typeof(TEnum).Name));
            messageKeyWords.Add(new ExceptionKeyword(itemName));
            return new Error(source, "Invalid {0}. Value: {1}", messageKeyWords);
        }

        public static Error ParentInvalid(string source, Model.ValueObjects.Id parentId)
        {
            var messageKeyWords = new List<ExceptionKeyword>();
            // Uses the Id's int value as the keyword.
            messageKeyWords.Add(new ExceptionKeyword((int)parentId));
            return new Error(source, "Invalid parent, setting the same node or any of its descendants as the parent is not allowed. Id: {0}", messageKeyWords);
        }

        public static Error NodeLevelExceedMaxValue(string source, int max)
        {
            var messageKeyWords = new List<ExceptionKeyword>();
            messageKeyWords.Add(new ExceptionKeyword(max));
            return new Error(source, "Invalid parent node, the maximum allowed number of levels is {0}", messageKeyWords);
        }

        public static Error ValueAlreadyExist(string source, string fieldName, string fieldValue)
        {
            var messageKeyWords = new List<ExceptionKeyword>
            {
                new ExceptionKeyword(fieldName, true),
                new ExceptionKeyword(fieldValue)                
            };
            return new Error(source, "{0}: '{1}' already exists", messageKeyWords);
        }
        public static Error ValueRequired(string source, string fieldName)
        {
            var messageKeyWords = new List<ExceptionKeyword>
            {
                new ExceptionKeyword(fieldName, true)
            };
            return new Error(source, "{0}: value is required", messageKeyWords);
        }

        public static Error ValueInvalid(string source, string fieldName)
        {
            var messageKeyWords = new List<ExceptionKeyword>
            {
                new ExceptionKeyword(fieldName, true)
            };
            return new Error(source, "{0}: value is invalid", messageKeyWords);
        }

        public static Error NotFound(Microsoft.Extensions.Localization.IStringLocalizer stringLocalizer)
        {
            // Status 404 with no source and no keywords; the localizer is attached for translating
            // the fixed text.
            return new Error(ErrorType.BUSINESS_RULE, null, "Record not found", stringLocalizer)
            {
                HttpStatusCode = System.Net.HttpStatusCode.NotFound
            };
        }

        public static Error RecordAlreadyExist(string source, string entityName, string description)
        {
            var messageKeyWords = new List<ExceptionKeyword>
            {
                new ExceptionKeyword(entityName, true),
                new ExceptionKeyword(description)
            };
            return new Error(source, "{0}: {1} already exists", messageKeyWords);
        }

        public static Error NotFound(string source, string entityName, int id)
        {
            var messageKeyWords = new List<ExceptionKeyword>
            {
                new ExceptionKeyword(entityName, true),
                new ExceptionKeyword(id)
            };
            // The entity name is translated, the id is inserted as text, and the status is 404;
            // the string-id overload below differs only in the id's type.
            return new Error(source, "{0}: record not found. Id: {1}", messageKeyWords)
            {
                HttpStatusCode = System.Net.HttpStatusCode.NotFound
            };
        }
        public static Error NotFound(string source, string entityName, string id)
        {
            var messageKeyWords = new List<ExceptionKeyword>
            {
                new ExceptionKeyword(entityName, true),
                new ExceptionKeyword(id)
            };
            return new Error(source, "{0}: record not found. Id: {1}", messageKeyWords)
            {
                HttpStatusCode = System.Net.HttpStatusCode.NotFound
            };
        }

        public static Error NotFound(string source, string entityName)
        {
            var messageKeyWords = new List<ExceptionKeyword>
            {
                new ExceptionKeyword(entityName, true)
            };
            // No id keyword, only the translated entity name.
            return new Error(source, "{0}: record not found", messageKeyWords)
            {
                HttpStatusCode = System.Net.HttpStatusCode.NotFound
            };
        }

        public static Error LengthInvalid(string source, string fieldName, int maxCharactersLength, int currentCharactersLength)
        {
            var messageKeyWords = new List<ExceptionKeyword>
            {
                new ExceptionKeyword(fieldName, true),
                new ExceptionKeyword(maxCharactersLength),
                new ExceptionKeyword(currentCharactersLength)
            };
            // Field name at {0}, then the maximum and current lengths at {1} and {2}.
            return new Error(source, "{0} : the length of value must be {1} characters. It has {2} character(s)", messageKeyWords);
        }

        public static Error ValueOutOfRange(string source, string fieldName, int min, int max)
        {
            var messageKeyWords = new List<ExceptionKeyword>
            {
                new ExceptionKeyword(fieldName, true),
                new ExceptionKeyword(min),
                new ExceptionKeyword(max)
            };
            // Field name at {0}, bounds at {1} and {2}.
            return new Error(source, "{0}: value must be between {1} and {2}", messageKeyWords);
        }
       
        public static Error InactiveEntity(string source, string value)
        {
            var messageKeyWords = new List<ExceptionKeyword>
            {
                new ExceptionKeyword(source),
                new ExceptionKeyword(value),
            };
            // The source serves both as the error source and as the first keyword; the keyword is
            // not localizable, but the Source property is translated when read.
            return new Error(source, "Inactive {0}: {1}", messageKeyWords);
        }
        /// <summary>
        /// The source is the fixed text "Email", with no keywords.
        /// </summary>
        public static Error InvalidEmail() => new Error("Email", "Invalid email");

        public static Error InvalidEntityState(string source, string value, string field)
        {
            var messageKeywords = new List<ExceptionKeyword>
            {
                new ExceptionKeyword(source),
                new ExceptionKeyword(value),
                new ExceptionKeyword(field)
            };
            // The source again doubles as the first keyword, followed by the value and the field
            // name.
            return new Error(source, "Invalid {0} : {1}  Entity State, Field: {2}", messageKeywords);
        }
        #endregion
    }
}

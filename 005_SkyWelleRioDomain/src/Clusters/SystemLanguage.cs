/*
 * Describes a user-interface language as a localizable system table row, with two built-in
 * instances kept in public static fields. GetAll finds those instances by reflection, so any
 * public static SystemLanguage field added here is returned too. Create builds further instances,
 * and Localize replaces the names with strings from a resource set keyed by LanguageCode.
 */
using Sky.NetCore.Model;
using System.ComponentModel.DataAnnotations;
using Sky.NetCore.Database;
using Sky.WelleRio.Resources.Resx;
using Sky.NetCore.Resources;
using Sky.NetCore.Model.Attributes;

namespace Sky.WelleRio.Domain.Clusters {
    public class SystemLanguage : AggregateRoot, ILocalizable, ISystemTable {
        /// <summary>
        /// These are single shared instances, and Localize changes their properties in place, so
        /// localizing one changes it for every holder of the field.
        /// </summary>
        public static readonly SystemLanguage ENG = new SystemLanguage("ENG", "English", null, "en",false);
        public static readonly SystemLanguage ARA = new SystemLanguage("ARA", "Arabic", null, "ar", true);

        [MaxLength(3)]
        public string LanguageCode { get; private set; } = null!;

        [StringLength(30)]
        public string LanguageName { get; private set; } = null!;


        [MaxLength(30)]
        public string? LanguageNameAlternate { get; private set; }


        [StringLength(2)]
        public string UICultureCode { get; private set; } = null!;

        public bool IsRightToLeft { get; private set; } = false;

        private SystemLanguage()
        {
        }
        private SystemLanguage(string languageCode, string languageName, string? languageNameAlternate,
            string defaultLanguageCultureCode, bool isRightToLeft)
        {
            LanguageCode = languageCode;
            LanguageName = languageName;
            LanguageNameAlternate = languageNameAlternate;            
            UICultureCode = defaultLanguageCultureCode;
            IsRightToLeft = isRightToLeft;
        }

        /// <summary>
        /// The method is an iterator, so the reflection scan runs each time the result is
        /// enumerated, not when GetAll is called.
        /// </summary>
        public static IEnumerable<SystemLanguage> GetAll()
        {
            var type = typeof(SystemLanguage);
            // DeclaredOnly limits the scan to this class. Fields holding another type or null fail
            // the as-cast and are skipped. The order is whatever GetFields returns, which
            // reflection does not guarantee.
            var fields = type.GetFields(System.Reflection.BindingFlags.Public |
                System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.DeclaredOnly);
            foreach (var info in fields)
            {
                var locatedValue = info.GetValue(null) as SystemLanguage;
                if (locatedValue != null)
                {
                    yield return locatedValue;
                }
            }
        }

        public static SystemLanguage Create(string languageCode, string languageName, string? languageNameAlternate, string uiCultureCode,bool isRightToLeft)
        {
            return new SystemLanguage(languageCode, languageName, languageNameAlternate, uiCultureCode, isRightToLeft);
        }

        public void Localize(
            [Culture][LanguageString] string languageCulture,
            [Culture][LanguageString] string? alternateLanguageCulture)
        {
            var rm = SystemLanguages.ResourceManager;
            if (rm == null) return;
            var l = new ResourceLocalizer(rm, languageCulture, alternateLanguageCulture);
            var languageName = l.GetString(LanguageCode);
            var languageNameAlternate = l.GetStringAlternate(LanguageCode);

            // These checks test only for null, so an empty string found in the resources does
            // replace the name.
            if (languageName is not null)
                LanguageName = languageName;
            // With no alternate translation, the alternate copies LanguageName, which may have
            // been localized just above.
            if (languageNameAlternate is not null)
                LanguageNameAlternate = languageNameAlternate;
            else
                LanguageNameAlternate = LanguageName;
        }

    }
}

/*
 * Represents a country as a localizable system table row with its codes, country names and
 * nationality names. Instances are built through Create, which stores each value as given.
 * Localize then overwrites the names from two resource sets keyed by CountryCode, first countries
 * and then nationalities. Where a lookup comes back blank, it falls back to names that are already
 * set.
 */
using Sky.NetCore.Model;
using Sky.NetCore.Model.Attributes;
using Sky.NetCore.Resources;
using System.ComponentModel.DataAnnotations;
using Sky.WelleRio.Resources.Resx;
using Sky.NetCore.Database;

namespace Sky.WelleRio.Domain.Clusters {
    public class Country : AggregateRoot, ILocalizable, ISystemTable
    {
        /// <summary>
        /// This value is the key for both resource lookups in Localize.
        /// </summary>
        [MaxLength(3)]
        public string CountryCode { get; set; } = null!;

        [MaxLength(100)]
        public string CountryName { get; private set; } = null!;

        [MaxLength(100)]
        public string? CountryNameAlternate { get; private set; }

        [MaxLength(80)]
        public string NationalityName { get; private set; } = null!;

        [MaxLength(80)]
        public string? NationalityNameAlternate { get; private set; }

        [MaxLength(2)]
        public string Alpha2Code { get; private set; } = null!;

        private Country()
        {
        }

        private Country(string countryCode, string alpha2Code, string countryName, string? countryNameAlternate,
            string nationalityName, string? nationalityNameAlternate)
        {

            CountryCode = countryCode;
            CountryName = countryName;
            CountryNameAlternate = countryNameAlternate;
            Alpha2Code = alpha2Code;
            NationalityName = nationalityName;
            NationalityNameAlternate = nationalityNameAlternate;
        }

        public static Country Create(string countryCode, string alpha2Code, string countryName, string? countryNameAlternate,
            string nationalityName, string? nationalityNameAlternate)
        {
            return new Country(countryCode, alpha2Code, countryName, countryNameAlternate, nationalityName, nationalityNameAlternate);
        }

        public void Localize(
            [Culture][LanguageString] string languageCulture,
            [Culture][LanguageString] string? alternateLanguageCulture)
        {
            var rm = Countries.ResourceManager;
            // If the country resources are absent, the method returns before touching any name,
            // nationalities included.
            if (rm == null) return;
            var l = new ResourceLocalizer(rm, languageCulture, alternateLanguageCulture);
            var countryName = l.GetString(CountryCode);
            var countryNameAlternate = l.GetStringAlternate(CountryCode);

            // A blank primary lookup keeps the current CountryName. A blank alternate lookup
            // copies CountryName, possibly just localized, into the alternate, so a country
            // without an alternate translation shows its primary name in both fields.
            if (!string.IsNullOrWhiteSpace(countryName))
                CountryName = countryName;
            if (!string.IsNullOrWhiteSpace(countryNameAlternate))
                CountryNameAlternate = countryNameAlternate;
            else
                CountryNameAlternate = CountryName;

            rm = Nationalities.ResourceManager;
            // Returning here leaves the country names already updated above.
            if (rm == null) return;
            l = new ResourceLocalizer(rm, languageCulture, alternateLanguageCulture);
            var nationalityName = l.GetString(CountryCode);
            var nationalityNameAlternate = l.GetStringAlternate(CountryCode);

            // Nationality fallbacks use the country names set just above. For example, with no
            // nationality strings for the code, NationalityName becomes CountryName and
            // NationalityNameAlternate becomes CountryNameAlternate.
            if (!string.IsNullOrWhiteSpace(nationalityName))
                NationalityName = nationalityName;
            else
                NationalityName = CountryName;

            if (!string.IsNullOrWhiteSpace(nationalityNameAlternate))
                NationalityNameAlternate = nationalityNameAlternate;
            else
                NationalityNameAlternate = CountryNameAlternate;


        }

      
    }
}

/*
 * Builds the list of countries from an XML file embedded in the assembly that holds the
 * Localization class. GetAll always starts with a fixed placeholder country with code "000" and
 * alpha-2 code "00". It then adds one country per Country element that has both Alpha3Code and
 * Alpha2Code attributes. Each of those countries has every name first set to the alpha-3 code and
 * then localized to the configured default and alternate cultures.
 */
using Sky.WelleRio.Domain.Clusters;
using Sky.WelleRio.Resources.Localization;
using Sky.NetCore.Resources;
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Xml.Linq;

namespace Sky.WelleRio.Infrastructure.Resources
{
    public class CountryResourceReader : IResourceReader<Country>
    {
        public CountryResourceReader()
        {
        }

        public CountryResourceReader(string languageCulture) : this()
        {
            LanguageCulture = languageCulture;
        }
        public CountryResourceReader(string languageCulture, string alternateLanguageCulture) : this(languageCulture)
        {
            AlternateLanguageCulture = alternateLanguageCulture;
        }

        public string LanguageCulture { get; }

        public string AlternateLanguageCulture { get; }



        private const string XML_FILE_ASSEMPLY_PATH = "Sky.WelleRio.Resources.Xml.Countries.xml";

        public IEnumerable<Country> GetAll()
        {
            List<Country> list = new List<Country>();

            var countryNone = Country.Create("000", "00", "None", "لا يوجد", "None", "لا يوجد");

            list.Add(countryNone);


            var reader = GetFileReader(XML_FILE_ASSEMPLY_PATH);

            if (reader == null)
                return list;


            XDocument doc = XDocument.Load(reader);

            if (doc == null || doc.Root == null)
                return list;


            // Elements missing either attribute are skipped without failing the read.
            foreach (var node in doc.Root.Elements("Country"))
            {
                var alpha3Code = node.Attribute("Alpha3Code") != null ? node.Attribute("Alpha3Code")?.Value : null;
                if (alpha3Code == null)
                    continue;

                var alpha2Code = node.Attribute("Alpha2Code") != null ? node.Attribute("Alpha2Code")?.Value : null;
                if (alpha2Code == null)
                    continue;


                // Names start as the alpha-3 code; Localize then replaces them for LanguageCulture
                // and AlternateLanguageCulture, which stay null when the parameterless or
                // single-argument constructor is used.
                var countryName = alpha3Code;
                var countryNameAlternate = alpha3Code;
                var nationalityName = alpha3Code;
                var nationalityNameAlternate = alpha3Code;


                var country = Country.Create(alpha3Code, alpha2Code, countryName, countryNameAlternate, nationalityName, nationalityNameAlternate);

                country.Localize(LanguageCulture, AlternateLanguageCulture);

                list.Add(country);
            }

            return list;
        }

        /// <summary>
        /// Throws NullReferenceException when the resource name is not found, so GetAll fails
        /// rather than returning only the placeholder. Reads the whole stream synchronously into a
        /// string and returns a StringReader over it.
        /// </summary>
        private static TextReader GetFileReader(string embeddedFileName)
        {
            var thisAssembly = Assembly.GetAssembly(typeof(Localization));
            if (thisAssembly == null)
                throw new NullReferenceException("Failed to get the assembly containing the Localization class");

            var resourceDataStream = thisAssembly.GetManifestResourceStream(embeddedFileName);
            if (resourceDataStream == null)
                throw new NullReferenceException("Failed to load the specified xml resource data from- " + embeddedFileName);

            StreamReader streamReader = new StreamReader(resourceDataStream);
            var fileContents = streamReader.ReadToEndAsync().Result;


            TextReader textReader = new StringReader(fileContents);
            return textReader;
        }
    }
}

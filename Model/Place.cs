using System;
using System.Collections.Generic;
using System.Globalization;

namespace Model {
    /// <summary>
    /// A class that repesents the entries in DB in GeoNames geographical database
    /// </summary>
    public class Place {
        /// <summary>
        /// Integer id of record in geonames database
        /// </summary>
        public readonly int id;

        /// <summary>
        /// Name of geographical point (utf8)
        /// </summary>
        public readonly string name;

        /// <summary>
        /// Name of geographical point in plain ascii characters
        /// </summary>
        public readonly string asciiname;

        /// <summary>
        /// Alternate names, several comma-separated
        /// </summary>
        public readonly List<string> alternate_names;

        /// <summary>
        /// Latitude in decimal degrees (wgs84 )
        /// </summary>
        public readonly double latitude;

        /// <summary>
        /// Longitude in descimal degrees
        /// </summary>
        public readonly double longitude;

        /// <summary>
        /// See http://www.geonames.org/export/codes.html
        /// </summary>
        public readonly char feature_class;

        /// <summary>
        /// See http://www.geonames.org/export/codes.html
        /// </summary>
        public readonly string feature_code;

        /// <summary>
        /// ISO-3166 2-letter country code
        /// </summary>
        public readonly string country_code;

        /// <summary>
        /// Alternate county codes, comma separated, ISO-3166 2-letter country code.
        /// </summary>
        public readonly List<string> alternate_country_codes;

        /// <summary>
        /// Fipscode(subject to change).Code for the first administrative division, i.e. state in the US, etc
        /// </summary>
        public readonly string admin1_code;

        /// <summary>
        /// Code for the second administrative division, which is a county in the US
        /// </summary>
        public readonly string admin2_code;

        /// <summary>
        /// Code for third-level administrative division
        /// </summary>
        public readonly string admin3_code;

        /// <summary>
        /// Code for fourth-level administrative division
        /// </summary>
        public readonly string admin4_code;

        /// <summary>
        /// Population count
        /// </summary>
        public readonly long population;

        /// <summary>
        /// Elevation in meters
        /// </summary>
        public readonly int elevation;

        /// <summary>
        /// Digital elevation model. Unknown at the moment
        /// </summary>
        public readonly int average_elevation;

        /// <summary>
        /// The iana timezone id from list http://download.geonames.org/export/dump/timeZones.txt
        /// </summary>
        public readonly string timezone_id;

        /// <summary>
        /// Date of last modification of the record in yyyy-MM-dd format
        /// </summary>
        public readonly DateTime modification_date;

        /// <summary>
        /// Place culture description
        /// </summary>
        private CultureInfo culture = CultureInfo.CreateSpecificCulture("en-GB");

        /// <summary>
        /// Construct a place instance from its string representation
        /// </summary>
        public Place(string id,
                    string name,
                    string asciiname,
                    string alternate_names,
                    string latitude,
                    string longitude,
                    string feature_class,
                    string feature_code,
                    string country_code,
                    string alternate_country_codes,
                    string admin1_code,
                    string admin2_code,
                    string admin3_code,
                    string admin4_code,
                    string population,
                    string elevation,
                    string average_elevation,
                    string timezone_id,
                    string modification_date) {
            // Commas split both the alternate names and the alternate country codes.
            var separator = new char[] { ',' };
            // A null argument fails its Length check, and a malformed or out-of-range number or
            // date throws from Parse. Either way the exception leaves the constructor and no Place
            // is built.
            try {
                // The culture field initializer has already run here, so culture is set before any
                // parse. An empty numeric field leaves its default of 0.
                if (id.Length > 0) this.id = Int32.Parse(id, culture);
                this.name = name;
                this.asciiname = asciiname;
                this.alternate_names = new List<string>();
                if (alternate_names.Length > 0) {
                    // Empty entries are dropped, so "a,,b" gives two names. An empty field gives
                    // an empty list, never null.
                    foreach (var altname in alternate_names.Split(separator, StringSplitOptions.RemoveEmptyEntries)) {
                        this.alternate_names.Add(altname);
                    }
                }
                // The en-GB culture reads "." as the decimal mark, so "51.5" parses to 51.5
                // whatever the machine's culture.
                if (latitude.Length > 0) this.latitude = Double.Parse(latitude, culture);
                if (longitude.Length > 0) this.longitude = Double.Parse(longitude, culture);
                // Only the first character is kept. An empty field leaves '\0'.
                if (feature_class.Length > 0) this.feature_class = feature_class[0];
                this.feature_code = feature_code;
                this.country_code = country_code;
                this.alternate_country_codes = new List<string>();
                if (alternate_country_codes.Length > 0) {
                    foreach (var altcountrycode in alternate_country_codes.Split(separator, StringSplitOptions.RemoveEmptyEntries)) {
                        this.alternate_country_codes.Add(altcountrycode);
                    }
                }
                this.admin1_code = admin1_code;
                this.admin2_code = admin2_code;
                this.admin3_code = admin3_code;
                this.admin4_code = admin4_code;
                // Population is 64-bit, so counts above Int32.MaxValue still parse.
                if (population.Length > 0) this.population = Int64.Parse(population, culture);
                // A leading minus sign is accepted, so below-sea-level values such as "-5" parse.
                if (elevation.Length > 0) this.elevation = Int32.Parse(elevation, culture);
                if (average_elevation.Length > 0) this.average_elevation = Int32.Parse(average_elevation, culture);
                this.timezone_id = timezone_id;
                // An empty date leaves DateTime.MinValue. The yyyy-MM-dd form reads the same under
                // this culture.
                if (modification_date.Length > 0) this.modification_date = DateTime.Parse(modification_date, culture);
            } catch (Exception e) {
                throw e;
            }
        }
    }
}

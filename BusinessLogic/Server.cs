using System;
using System.Collections.Generic;

namespace BusinessLogic {
    using Model;
    // Facade Pattern
    public class Server {
        /// <summary>
        /// Search results are stored here instead of being returned; each Find method replaces one
        /// of these lists, and callers read them back through the properties below. They stay null
        /// until Initialize or a matching search assigns them.
        /// </summary>
        static List<Place> found_places = null;
        static List<Place> found_high_danger_places = null;
        static List<Place> found_low_danger_places = null;
        static bool initialized = false;
        
        public const int MIN_LATITUDE = -90;
        public const int MAX_LATITUDE = 90;
        public const int MIN_LONGITUDE = -180;
        public const int MAX_LONGITUDE = 180;
        
        /// <summary>
        /// Parallel to DANGER_DATE_GAPS, since both hold 31 entries.
        /// </summary>
        public static int[] DANGER_LATITUDES = new[]{ 
            13, 16, 18, 21, 23, 25, 28, 30, 32, 34, 
            36, 38, 40, 42, 45, 47, 49, 51, 53, 55, 
            57, 59, 61, 63, 65, 67, 69, 71, 73, 75, 
            77 
        };
        /// <summary>
        /// Day counts summed in Initialize; their total is 302, so LAST_EVENT_DATE lands 302 days
        /// after FIRST_EVENT_DATE.
        /// </summary>
        public static int[] DANGER_DATE_GAPS = new[]{
            0, 15, 8, 11, 8, 10, 14, 14, 8, 20,
            12, 10, 12, 10, 15, 9, 6, 7, 9, 13,
            13, 7, 9, 7, 5, 7, 8, 7, 8, 10, 10
        };
        public static DateTime FIRST_EVENT_DATE = new DateTime(2012, 3, 28);
        public static DateTime LAST_EVENT_DATE;

        public static double HIGH_DANGER_THRESHOLD = 0.4;
        /// <summary>
        /// Evaluated once during static initialization, giving about 0.5; later changes to
        /// HIGH_DANGER_THRESHOLD do not update it.
        /// </summary>
        public static double LOW_DANGER_THRESHOLD = (HIGH_DANGER_THRESHOLD + 0.1);

        public static List<Place> FoundPlaces { get { return found_places; } }
        public static List<Place> FoundDangerPlaces { get { return found_high_danger_places; } }
        public static List<Place> FoundLowDangerPlaces { get { return found_low_danger_places; } }
        public static List<Place> LoadedPlaces { get { return DataAccess.Data.LoadedPlaces; } }

        public static void Initialize() {
            DataAccess.Data.Initialize();
            // Reset before summing so that a repeated Initialize starts from the first date
            // instead of adding the gaps twice.
            LAST_EVENT_DATE = FIRST_EVENT_DATE;
            for(int i = 0; i < DANGER_DATE_GAPS.Length; ++i)
                LAST_EVENT_DATE += new TimeSpan(DANGER_DATE_GAPS[i], 0, 0, 0);

            // Found places must be initialized after other data is loaded
            found_places = new List<Place>();
            initialized = true;
        }

        // Data manipulation methods
        public static void LoadPlaces(string filename) {
            // The first load triggers Initialize, so callers need not call it themselves.
            if(!initialized) Initialize();
            DataAccess.Data.LoadPlaces(filename);
        }

        public static void FindHighDangerPlaces(double latitude) {
            // An out-of-range latitude skips the search and silently leaves the previous result
            // list in place.
            if(latitude >= MIN_LATITUDE && latitude <= MAX_LATITUDE)
                found_high_danger_places = DataAccess.Data.FindPlaces(latitude, HIGH_DANGER_THRESHOLD);
        }

        public static void FindLowDangerPlaces(double latitude) {
            if(latitude >= MIN_LATITUDE && latitude <= MAX_LATITUDE)
                found_low_danger_places = DataAccess.Data.FindOuterPlaces(latitude, 
                    HIGH_DANGER_THRESHOLD, LOW_DANGER_THRESHOLD
                );
        }

        public static void FindPlaces(double latitude, double longitude, double accuracy) {
            // Both bounds are inclusive; if either coordinate is outside them, found_places keeps
            // its earlier contents.
            if(latitude >= MIN_LATITUDE && latitude <= MAX_LATITUDE
                && longitude >= MIN_LONGITUDE && longitude <= MAX_LONGITUDE
            )
                found_places = DataAccess.Data.FindPlaces(latitude, longitude, accuracy);
        }

        public static void FindPlaces(string name, SearchMode search_mode) {
            // An empty name skips the search and keeps the previous found_places.
            if(name.Length > 0)
                found_places = DataAccess.Data.FindPlaces(name, search_mode);
        }
    }
}

using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;

using Model;
using ExtensionMethods;

namespace DataAccess
{
    public class Data
    {
        // list of loaded places
        private static List<Place> loaded_places;
        /// <summary>
        /// This returns the live list, not a copy, so callers see later loads and any changes made
        /// through it.
        /// </summary>
        public static List<Place> LoadedPlaces
        {
            get { return loaded_places; }
        }

        // initialized flag
        private static bool initialized;

        // initialize
        public static void Initialize()
        {
            // create the list
            loaded_places = new List<Place>();

            // set the initialized flag
            initialized = true;
        }

        // load places from disk
        public static int LoadPlaces(string filename)
        {
            // if the data access has not been initialized, initialize it
            if (!initialized) Initialize();

            // read the lines from the file
            using (StreamReader file = File.OpenText(filename))
            {
                string line; string[] values;

                // Clearing first makes each load replace the previous contents rather than append,
                // so the count returned covers only this file.
                loaded_places.Clear();
                // Every line, including a blank one, must carry at least 19 tab-separated fields.
                // Any extra fields are ignored.
                while ((line = file.ReadLine()) != null)
                {
                    // parse out the values
                    values = line.Split('\t');

                    // create a new place
                    try
                    {
                        // A line with fewer than 19 fields throws here and ends the load. Places
                        // added from earlier lines stay in the list.
                        Place place = new Place(
                            values[0], values[1], values[2], values[3], values[4], values[5],
                            values[6], values[7], values[8], values[9], values[10], values[11],
                            values[12], values[13], values[14], values[15], values[16], values[17],
                            values[18]);

                        // add the place to the collection
                        loaded_places.Add(place);
                    }
                    catch (Exception e)
                    {
                        throw e;
                    }
                }

                // return the number of loaded places
                return loaded_places.Count;
            }
        }

        // find places by latitude band
        // note this is the simplest (and fastest) solution if longitude is totally ignored (!)
        public static List<Place> FindPlaces(double latitude, double threshold)
        {
            // All finders need loaded_places to exist, so call Initialize or LoadPlaces first;
            // otherwise the query throws.
            IEnumerable<Place> found_places = null;

            // find the places in the band
            found_places =
                loaded_places.OrderBy(place => place.name).
                    Where(place => Math.Abs(place.latitude - latitude) < threshold);

            // Copying runs the deferred query now, so the result does not change when a later load
            // clears the shared list.
            return new List<Place>(found_places);
        }

        // find places by latitude band - outer only
        // note this is the simplest (and fastest) solution if longitude is totally ignored (!)
        public static List<Place> FindOuterPlaces(double latitude, double inner_threshold, double outer_threshold)
        {
            // The ring excludes its inner edge and includes its outer edge. For latitude 10, inner
            // 1 and outer 2, a place at 11 is excluded and one at 12 is included.
            IEnumerable<Place> found_places = null;

            // find the places in the band
            found_places =
                loaded_places.OrderBy(place => place.name).
                    Where(place => Math.Abs(place.latitude - latitude) > inner_threshold &&
                               Math.Abs(place.latitude - latitude) <= outer_threshold);

            return new List<Place>(found_places);
        }

        // find places by box
        public static List<Place> FindPlaces(double latitude, double longitude, double accuracy)
        {
            // The box is a square in degrees, with sides 2 × accuracy, and it excludes its edges.
            IEnumerable<Place> found_places = null;

            // find the places in the box
            found_places =
                loaded_places.OrderBy(place => place.name).
                    Where(place => Math.Abs(place.latitude - latitude) < accuracy && 
                               Math.Abs(place.longitude - longitude) < accuracy);

            return new List<Place>(found_places);
        }

        // find places by name
        public static List<Place> FindPlaces(string name, SearchMode search_mode)
        {
            IEnumerable<Place> found_places = null;

            // Matching ignores case and culture. Results are ordered by latitude, not by name as
            // in the other finders.
            if (search_mode == SearchMode.StartsWith)
            {
                // find places where the ascii name or any of the alternates start with the search criteria

                // sort by latitude - this is just so that we get deterministic results
                // and can have unit tests passed consistently
                found_places = loaded_places.OrderBy(place => place.latitude).Where(place =>
                    place.asciiname.StartsWith(name, StringComparison.OrdinalIgnoreCase) ||
                    place.alternate_names.ItemStartsWith(name, StringComparison.OrdinalIgnoreCase)); 
            }
            else if (search_mode == SearchMode.Contains)
            {
                // find places where the ascii name or any of the alternates contains the search criteria

                // sort by latitude - this is just so that we get deterministic results
                // and can have unit tests passed consistently
                found_places = loaded_places.OrderBy(place => place.latitude).Where(place =>
                    place.asciiname.Contains(name, StringComparison.OrdinalIgnoreCase) ||
                    place.alternate_names.ItemContains(name, StringComparison.OrdinalIgnoreCase));
            }

            return new List<Place>(found_places);
        }
    }
}

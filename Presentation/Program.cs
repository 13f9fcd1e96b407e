/*
 * Parses the command line, loads a GeoNames file through Server and prints one name, box or danger
 * search as tab-separated lines. Arguments are checked before loading, so a bad command prints
 * usage and returns 1 without reading the file. Each search's result is read back from a Server
 * list after the call.
 */
using System;
using System.Collections.Generic;
using System.Globalization;

namespace Presentation {
    using BusinessLogic;
    using Model;
    // Console front: loads a GeoNames file through the Server facade and prints one search
    public static class Program {
        public static int Main(string[] args) {
            // With fewer than three arguments the command stays null and fails the check; box also
            // needs latitude, longitude and accuracy in args[2] to args[4].
            string command = args.Length > 2 ? args[1] : null;
            if(command != "name" && command != "danger" && !(command == "box" && args.Length > 4)) {
                Console.WriteLine("usage: <file> name <text> [startswith|contains] | <file> box <latitude> <longitude> <accuracy> | <file> danger <latitude>");
                return 1;
            }
            Server.LoadPlaces(args[0]);
            Console.WriteLine("Loaded " + Server.LoadedPlaces.Count + " places");
            if(command == "name") {
                // The mode word is parsed ignoring case, so "contains" gives SearchMode.Contains;
                // without it the search uses StartsWith.
                Server.FindPlaces(args[2], args.Length > 3 ? Enum.Parse<SearchMode>(args[3], true) : SearchMode.StartsWith);
                Print(Server.FoundPlaces);
            } else if(command == "box") {
                Server.FindPlaces(Number(args[2]), Number(args[3]), Number(args[4]));
                Print(Server.FoundPlaces);
            } else {
                // Both danger searches take the same latitude and fill separate Server lists.
                Server.FindHighDangerPlaces(Number(args[2]));
                Server.FindLowDangerPlaces(Number(args[2]));
                Console.WriteLine("High danger:");
                Print(Server.FoundDangerPlaces);
                Console.WriteLine("Low danger:");
                Print(Server.FoundLowDangerPlaces);
            }
            return 0;
        }

        /// <summary>
        /// Invariant culture reads "51.5" as a decimal number under any locale.
        /// </summary>
        static double Number(string text) {
            return Double.Parse(text, CultureInfo.InvariantCulture);
        }

        // An ignored search may leave its list null; that prints no places
        static void Print(List<Place> places) {
            foreach(var place in places ?? new List<Place>())
                Console.WriteLine(FormattableString.Invariant($"{place.name}\t{place.latitude}\t{place.longitude}\t{place.country_code}"));
        }
    }
}

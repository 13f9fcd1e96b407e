/*
 * Tests loading, name, box and latitude-band searches and the console front against a five-place
 * fixture file. Results are mostly checked through Server's lists, and the box and ring edges
 * through Data directly. Each test loads the file first because the loaded places and search
 * results are shared static state.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using BusinessLogic;
using DataAccess;
using Model;
using Xunit;

namespace Tests {
    // Server and Data hold static state, so every test stays in this one class and none run in parallel
    public class PlacesTests {
        const string FILE = "data/places.txt";

        /// <summary>
        /// Projects to an ordered array so assertions check both membership and order.
        /// </summary>
        static string[] Names(List<Place> places) {
            return places.Select(place => place.name).ToArray();
        }

        [Fact]
        public void LoadReadsEveryLine() {
            Server.LoadPlaces(FILE);
            // Places keep the order of the file's lines.
            Assert.Equal(new[] { "London", "Longyearbyen", "Boston", "Wellington", "Salonta" }, Names(Server.LoadedPlaces));
            Place london = Server.LoadedPlaces[0];
            // The alternate names field is split into separate names, and longitude and
            // modification date are parsed into typed values.
            Assert.Equal(new[] { "Londres", "Londra" }, london.alternate_names);
            Assert.Equal(-0.125, london.longitude);
            Assert.Equal(new DateTime(2024, 1, 1), london.modification_date);
        }

        [Fact]
        public void NameStartsWithMatchesAlternatesIgnoringCase() {
            Server.LoadPlaces(FILE);
            // "LON" matches London and Longyearbyen despite the case difference.
            Server.FindPlaces("LON", SearchMode.StartsWith);
            Assert.Equal(new[] { "London", "Longyearbyen" }, Names(Server.FoundPlaces));
            // "londr" matches no main name, only London's alternates.
            Server.FindPlaces("londr", SearchMode.StartsWith);
            Assert.Equal(new[] { "London" }, Names(Server.FoundPlaces));
        }

        [Fact]
        public void NameContainsOrdersByLatitude() {
            Server.LoadPlaces(FILE);
            Server.FindPlaces("lon", SearchMode.Contains);
            // Ordered by latitude: Salonta 46.75, London 51.5, Longyearbyen 78.25.
            Assert.Equal(new[] { "Salonta", "London", "Longyearbyen" }, Names(Server.FoundPlaces));
            // Wellington is found through something other than its main name.
            Server.FindPlaces("whanga", SearchMode.Contains);
            Assert.Equal(new[] { "Wellington" }, Names(Server.FoundPlaces));
        }

        [Fact]
        public void BoxFindsPlacesAroundCoordinate() {
            Server.LoadPlaces(FILE);
            // London at 51.5, -0.125 lies within one degree of 51, 0.
            Server.FindPlaces(51, 0, 1);
            Assert.Equal(new[] { "London" }, Names(Server.FoundPlaces));
        }

        [Fact]
        public void HighDangerBandAroundLatitude() {
            Server.LoadPlaces(FILE);
            Server.FindHighDangerPlaces(42);
            Assert.Equal(new[] { "Boston" }, Names(Server.FoundDangerPlaces));
        }

        [Fact]
        public void LowDangerRingAroundLatitude() {
            Server.LoadPlaces(FILE);
            Server.FindLowDangerPlaces(42.75);
            Assert.Equal(new[] { "Boston" }, Names(Server.FoundLowDangerPlaces));
        }

        [Fact]
        public void InitializeComputesLastEventDate() {
            Server.Initialize();
            Assert.Equal(new DateTime(2013, 1, 24), Server.LAST_EVENT_DATE);
        }

        [Fact]
        public void ProgramPrintsNameSearch() {
            // Output is captured and the real writer restored before asserting.
            TextWriter stdout = Console.Out;
            var output = new StringWriter();
            Console.SetOut(output);
            int code = Presentation.Program.Main(new[] { FILE, "name", "lon", "contains" });
            Console.SetOut(stdout);
            Assert.Equal(0, code);
            // The final empty entry comes from the newline after the last line.
            Assert.Equal(new[] { "Loaded 5 places", "Salonta\t46.75\t21.625\tRO", "London\t51.5\t-0.125\tGB", "Longyearbyen\t78.25\t15.5\tSJ", "" },
                output.ToString().Split(Environment.NewLine));
        }

        [Fact]
        public void LoadReplacesPlacesAndStopsAtShortLine() {
            Server.LoadPlaces(FILE);
            // Loading twice still gives five places, so a load replaces rather than appends.
            Server.LoadPlaces(FILE);
            Assert.Equal(5, Server.LoadedPlaces.Count);
            string[] lines = File.ReadAllLines(FILE);
            string file = Path.GetTempFileName();
            // The three-field second line makes loading throw, yet the London line read before it
            // stays loaded.
            File.WriteAllLines(file, new[] { lines[0], "6\tShort\tShort", lines[2] });
            Assert.Throws<IndexOutOfRangeException>(() => Server.LoadPlaces(file));
            File.Delete(file);
            Assert.Equal(new[] { "London" }, Names(Server.LoadedPlaces));
        }

        [Fact]
        public void EmptyNumericFieldsStayZero() {
            Server.LoadPlaces(FILE);
            Assert.Equal(0, Server.LoadedPlaces[1].elevation);
        }

        [Fact]
        public void BoxAndRingEdges() {
            Server.LoadPlaces(FILE);
            // London sits at 51.5, -0.125; an offset exactly equal to the accuracy, here 0.125 in
            // longitude or 0.25 in latitude, excludes it, so box edges are strict.
            Assert.Empty(Data.FindPlaces(51.5, 0, 0.125));
            Assert.Empty(Data.FindPlaces(51.25, -0.125, 0.25));
            Assert.Equal(new[] { "London" }, Names(Data.FindPlaces(51.5, 0, 0.25)));
            // Moving the centre by one degree takes Boston out of the 1-to-2 ring.
            Assert.Empty(Data.FindOuterPlaces(41.25, 1, 2));
            Assert.Equal(new[] { "Boston" }, Names(Data.FindOuterPlaces(40.25, 1, 2)));
        }

        [Fact]
        public void IgnoredSearchesKeepPreviousResult() {
            Server.LoadPlaces(FILE);
            Server.FindHighDangerPlaces(42);
            // Latitude 91 leaves the earlier Boston result in place, as does an empty name below.
            Server.FindHighDangerPlaces(91);
            Assert.Equal(new[] { "Boston" }, Names(Server.FoundDangerPlaces));
            Server.FindPlaces("lon", SearchMode.StartsWith);
            Server.FindPlaces("", SearchMode.StartsWith);
            Assert.Equal(new[] { "London", "Longyearbyen" }, Names(Server.FoundPlaces));
        }
    }
}

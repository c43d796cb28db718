using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using AcRVTDWGDataFormats;
using Xunit;

namespace AcRVTDWGCoordsSync.Tests
{
    public class RevitClientTests
    {
        private static readonly string Manifest =
            Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "AcRVTDWGCoordsSyncRevitClient.addin");

        private const string Press = "DumpBIMData\n";
        /// <summary>
        /// The origin is 10,20,0 and the second point lies 10 feet along +Y at the same elevation,
        /// so neither pick error applies.
        /// </summary>
        private const string Picks = "10,20,0\n10,30,0\n";

        private static string SiteFile(string fileName, CoordSysUnits units)
        {
            string path = Path.Combine(Gui.TempDir(), fileName);
            new CoordSysZup { Units = units, OriginX = 100, OriginY = 200, OriginZ = 5, RotationInXYPlane = Math.PI / 2 }.ToXmlFile(path);
            return path;
        }

        /// <summary>The answers to one import: the expiry message, the file dialog, then the given ones.</summary>
        private static string[][] Import(string path, params string[] then)
        {
            // The windows are answered in order: OK on the expiry message, then the typed path and
            // Open in the open dialog, then one window for each extra answer.
            return new[] { new[] { "OK" }, new[] { path, "Open" } }.Concat(then.Select(answer => new[] { answer })).ToArray();
        }

        [Fact]
        public void StartupAddsThePanelWithTheImportButton()
        {
            // With no input, the host starts the add-in, prints the ribbon and shuts down at once.
            string output = Gui.Run(RevitStandIn.Program.Main, Manifest, "");
            Assert.Contains("Startup of AcRVTDWGCoordsSyncRevitClient.AppExternal: Succeeded", output);
            Assert.Contains("Panel \"Shared Coords AC Tools\"\n  Button DumpBIMData \"Import Shared Coords from ACCSXML file\" "
                            + "(AcRVTDWGCoordsSyncRevitClient.CmdACCSXMLImport): Imports Autodesk Consulting Coordnate System XML File ",
                            output.Replace("\r", ""));
        }

        [Fact]
        public void ImportCreatesTheLocationThenUpdatesItByNameIgnoringCase()
        {
            string first = SiteFile("Site.accsxml", CoordSysUnits.M), second = SiteFile("site.accsxml", CoordSysUnits.M);
            // For each import, Shown holds the expiry message, the open dialog, the confirmation
            // and the result. So indexes 2, 3 and 6 are the first confirmation, its result and the
            // second confirmation.
            using (Gui gui = new Gui(Import(first, "Yes", "OK").Concat(Import(second, "Yes", "OK")).ToArray()))
            {
                string output = Gui.Run(RevitStandIn.Program.Main, Manifest, Press + Picks + Press + Picks);
                Assert.Contains("The tool usage period has expired.", gui.Shown[0]);
                Assert.Contains("Are you sure to create the NEW Shared Coordinates 'Site'?", gui.Shown[2]);
                Assert.Contains("Successfully set Shared Coordinates 'Site'", gui.Shown[3]);
                Assert.Contains("Are you sure to overwrite the EXISTING Shared Coordinates 'site'?", gui.Shown[6]);
                Assert.Equal(2, Regex.Matches(output, "Result: Succeeded").Count);
                // The locations print after each press. Both times the test expects only
                // 'Internal' and 'Site', so the import from 'site' must change the existing
                // location rather than add one. The values 100, 200 and 5 meters become 328.084,
                // 656.168 and 16.404 feet, and the angle is π/2.
                Assert.Equal(2, Regex.Matches(output, "Location 'Internal' \\(current\\)\r?\nLocation 'Site' at \\(10, 20, 0\\): "
                    + "EastWest 328.084, NorthSouth 656.168, Elevation 16.404, Angle 1.570796\r?\nButton to press").Count);
            }
        }

        [Theory]
        [InlineData("Internal.accsxml", "Yes", "overwrite the EXISTING (also CURRENT) Shared Coordinates 'Internal'",
                    "Result: Succeeded \nLocation 'Internal' (current) at (10, 20, 0): EastWest 328.084,")]
        [InlineData("Site.accsxml", "No", "create the NEW Shared Coordinates 'Site'", "Result: Cancelled \nLocation 'Internal' (current)\nButton")]
        public void ConfirmationNamesTheLocationAndNoChangesNothing(string fileName, string answer, string question, string locations)
        {
            using (Gui gui = new Gui(Import(SiteFile(fileName, CoordSysUnits.M), answer, "OK")))
            {
                string output = Gui.Run(RevitStandIn.Program.Main, Manifest, Press + Picks);
                Assert.Contains(question, gui.Shown[2]);
                Assert.Contains(locations, output.Replace("\r", ""));
            }
        }

        /// <summary>
        /// The file origin is 100, 200, 5 in the given unit. For example, inches give 100/12 =
        /// 8.333 and 5/12 = 0.417 feet, and 100 centimeters is 1 meter, or 3.281 feet.
        /// </summary>
        [Theory]
        [InlineData(CoordSysUnits.FT, "EastWest 100, NorthSouth 200, Elevation 5,")]
        [InlineData(CoordSysUnits.IN, "EastWest 8.333, NorthSouth 16.667, Elevation 0.417,")]
        [InlineData(CoordSysUnits.CM, "EastWest 3.281, NorthSouth 6.562, Elevation 0.164,")]
        [InlineData(CoordSysUnits.MM, "EastWest 0.328, NorthSouth 0.656, Elevation 0.016,")]
        public void EachUnitScalesTheOriginToFeet(CoordSysUnits units, string position)
        {
            using (new Gui(Import(SiteFile("Site.accsxml", units), "Yes", "OK")))
            {
                Assert.Contains("Location 'Site' at (10, 20, 0): " + position, Gui.Run(RevitStandIn.Program.Main, Manifest, Press + Picks));
            }
        }

        [Theory]
        [InlineData("10,20,0\n10,20,0\n", "ERROR: Same point as Origin selected - aborting command!", "Failed")]
        [InlineData("10,20,0\n10,30,1\n", "ERROR: Points have different Elevations - probably a non-horizontal Workplane active!", "Failed")]
        [InlineData("\n", null, "Cancelled")]
        [InlineData("10,20,0\n\n", null, "Cancelled")]
        public void BadOrCancelledPicksEndTheCommandUnchanged(string picks, string error, string result)
        {
            // The second answer closes the error message. When a pick is cancelled, only the
            // expiry window opens and this answer goes unused.
            using (Gui gui = new Gui(new[] { "OK" }, new[] { "OK" }))
            {
                string output = Gui.Run(RevitStandIn.Program.Main, Manifest, Press + picks);
                Assert.Equal(error == null ? 1 : 2, gui.Shown.Count);
                Assert.Contains(error ?? "expired", gui.Shown.Last());
                // The empty message leaves a space after the result, and 'Internal' prints with no
                // position, which shows that nothing was set.
                Assert.Contains("Result: " + result + " \nLocation 'Internal' (current)\nButton", output.Replace("\r", ""));
            }
        }
    }
}

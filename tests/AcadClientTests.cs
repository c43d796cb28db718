using System;
using System.IO;
using AcRVTDWGCoordsSyncAcadClient;
using AcRVTDWGDataFormats;
using Xunit;

namespace AcRVTDWGCoordsSync.Tests
{
    public class AcadClientTests
    {
        private static readonly string AddIn = typeof(CmdCoordSysExport).Assembly.Location;

        [Fact]
        public void ExportSavesThePickedOriginRotationAndUnits()
        {
            string path = Path.Combine(Gui.TempDir(), "Site.accsxml");
            string output;
            // Three windows are answered in order: the expiry message gets OK, the units dialog
            // gets Feet and then OK, and the save dialog gets the typed path and then Save.
            using (Gui gui = new Gui(new[] { "OK" }, new[] { "Feet (FT)", "OK" }, new[] { path, "Save" }))
            {
                // The origin is 100,200,5. The second pick is then retried twice: 100,200,5 equals
                // the origin, and 90,200,6 lies at another Z. Then 90,200,5 is accepted; it lies
                // 10 units along -X from the origin at the same elevation, and the test expects it
                // to read as 90 degrees.
                output = Gui.Run(AutoCADStandIn.Program.Main, AddIn, "AcCoordSysExport\n100,200,5\n100,200,5\n90,200,6\n90,200,5\n");
                Assert.Equal(3, gui.Shown.Count);
                Assert.Contains("The tool usage period has expired.", gui.Shown[0]);
                Assert.Contains("X = 100.0000\r\n\tY = 200.0000\r\n\tZ = 5.0000", gui.Shown[1]);
                Assert.Contains("90.0000 (degrees)", gui.Shown[1]);
            }
            Assert.Contains("Loading AcRVTDWGCoordsSyncAcadClient...", output);
            Assert.Contains("ERROR: Selected Point is the same as Origin - please try again...", output);
            Assert.Contains("ERROR: Selected Point has different WCS Elevation to Origin - please try again...", output);
            Assert.Contains("Successfully saved '" + path + "' file", output);
            CoordSysZup cs = CoordSysZup.FromXmlFile(path);
            Assert.Equal(CoordSysUnits.FT, cs.Units);
            Assert.Equal(new[] { 100.0, 200.0, 5.0 }, new[] { cs.OriginX, cs.OriginY, cs.OriginZ });
            Assert.Equal(Math.PI / 2, cs.RotationInXYPlane, 12);
        }

        /// <summary>
        /// One Gui serves all three cases. An empty line at the first or second pick cancels before
        /// the units dialog, so only the expiry window appears. Two distinct picks at the same Z
        /// make the units dialog the second window, and its Cancel ends the command.
        /// </summary>
        [Theory]
        [InlineData("\n", 1)]
        [InlineData("1,2,3\n\n", 1)]
        [InlineData("1,2,3\n1,5,3\n", 2)]
        public void CancelAtAPickOrInTheUnitsDialogSavesNothing(string picks, int windowsShown)
        {
            using (Gui gui = new Gui(new[] { "OK" }, new[] { "Cancel" }))
            {
                string output = Gui.Run(AutoCADStandIn.Program.Main, AddIn, "AcCoordSysExport\n" + picks);
                Assert.Equal(windowsShown, gui.Shown.Count);
                Assert.DoesNotContain("Successfully saved", output);
                Assert.DoesNotContain("ERROR", output);
            }
        }

        [Theory]
        [InlineData("Millimeters (MM)", CoordSysUnits.MM)]
        [InlineData("Centimeters (CM)", CoordSysUnits.CM)]
        [InlineData("Meters (M)", CoordSysUnits.M)]
        [InlineData("Feet (FT)", CoordSysUnits.FT)]
        [InlineData("Inches (IN)", CoordSysUnits.IN)]
        public void EachUnitsRadioButtonWritesItsOwnUnit(string radioButton, CoordSysUnits expected)
        {
            // The test starts from a unit that differs from the expected one (MM for the CM case),
            // so a pass shows that the dialog wrote the unit.
            CoordSysZup cs = new CoordSysZup { Units = expected == CoordSysUnits.CM ? CoordSysUnits.MM : CoordSysUnits.CM };
            using (new Gui(new[] { radioButton, "OK" }))
            {
                Assert.Equal(System.Windows.Forms.DialogResult.OK, new FrmUnits(null, cs).ShowDialog());
            }
            Assert.Equal(expected, cs.Units);
        }
    }
}

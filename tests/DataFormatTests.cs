/*
 * Writes a CoordSysZup to a file and checks the XML layout: the root name, Units as the only
 * attribute, and the four elements in order. It also checks that the file matches ToXmlString,
 * then reads the values back.
 */
using System.IO;
using System.Linq;
using System.Xml.Linq;
using AcRVTDWGDataFormats;
using Xunit;

namespace AcRVTDWGCoordsSync.Tests
{
    public class DataFormatTests
    {
        [Fact]
        public void FileRoundTripKeepsUnitsAttributeAndElements()
        {
            string path = Path.Combine(Gui.TempDir(), "Site.accsxml");
            CoordSysZup written = new CoordSysZup { Units = CoordSysUnits.CM, OriginX = 1.5, OriginY = -2, OriginZ = 3, RotationInXYPlane = 0.25 };
            written.ToXmlFile(path);

            XElement root = XDocument.Load(path).Root;
            Assert.Equal("CoordSysZup", root.Name.LocalName);
            // Joining all attributes into one string fails if any attribute other than Units is
            // written.
            Assert.Equal("Units=\"CM\"", string.Join(" ", root.Attributes()));
            Assert.Equal(new[] { "OriginX", "OriginY", "OriginZ", "RotationInXYPlane" }, root.Elements().Select(e => e.Name.LocalName));
            Assert.True(XNode.DeepEquals(root, XDocument.Parse(written.ToXmlString()).Root));

            CoordSysZup read = CoordSysZup.FromXmlFile(path);
            Assert.Equal(CoordSysUnits.CM, read.Units);
            Assert.Equal(new[] { 1.5, -2, 3, 0.25 }, new[] { read.OriginX, read.OriginY, read.OriginZ, read.RotationInXYPlane });
        }
    }
}

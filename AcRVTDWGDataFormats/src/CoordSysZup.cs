/*
 * Holds a Z-up coordinate system (origin, rotation in the XY plane and units) and converts it to
 * and from XML with XmlSerializer. ToXmlString and ToXmlFile write the same document: Units as an
 * attribute on the root, the other values as child elements, and no namespace declarations.
 * FromXmlFile reads such a file back.
 */
using System.IO;
using System.Xml.Serialization;

namespace AcRVTDWGDataFormats
{
    [XmlRoot]
    public class CoordSysZup
    {
        /// <summary>
        /// Written as the member name, e.g. Units="M"; a new instance holds FT.
        /// </summary>
        [XmlAttribute]
        public CoordSysUnits Units { get; set; }
        [XmlElement]
        public double OriginX { get; set; }
        [XmlElement]
        public double OriginY { get; set; }
        [XmlElement]
        public double OriginZ { get; set; }
        [XmlElement]
        public double RotationInXYPlane { get; set; }

        /// <summary>
        /// Sets zeros and M only when called; as a void method it does not run on construction or
        /// deserialization.
        /// </summary>
        public void AcRVTDWGDataFormats()
        {
            OriginX = OriginY = OriginZ = 0;
            RotationInXYPlane = 0;
            Units = CoordSysUnits.M;
        }

        //serialization

        public string ToXmlString()
        {
            // StringWriter reports UTF-16, so the returned text declares encoding utf-16.
            using (StringWriter stream = new StringWriter())
            {
                XmlSerializer xmlSerializer = new XmlSerializer(this.GetType());     // Get the Type of the object.
                XmlSerializerNamespaces ns = new XmlSerializerNamespaces();
                // An empty prefix and namespace stop the serializer from adding xsi and xsd
                // declarations to the root.
                ns.Add("", "");
                xmlSerializer.Serialize(stream, this, ns);
                return stream.ToString();
            }
        }
        public void ToXmlFile(string filePath)
        {
            using (StreamWriter stream = new StreamWriter(filePath))
            {
                XmlSerializer xmlSerializer = new XmlSerializer(this.GetType());     // Get the Type of the object.
                XmlSerializerNamespaces ns = new XmlSerializerNamespaces();
                ns.Add("", "");
                xmlSerializer.Serialize(stream, this, ns);     // Serialize the object.
                stream.Close();
            }
        }
        public static CoordSysZup FromXmlFile(string filePath)
        {
            using (StreamReader stream = new StreamReader(filePath))
            {
                XmlSerializer xmlSerializer = new XmlSerializer(typeof(CoordSysZup));
                // Elements missing from the file leave their properties at type defaults;
                // malformed XML throws InvalidOperationException.
                return (CoordSysZup)xmlSerializer.Deserialize(stream);
            }
        }
    }
}

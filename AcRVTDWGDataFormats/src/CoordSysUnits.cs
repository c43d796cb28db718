/*
 * Length units for a coordinate system; FT is the enum's zero default.
 */
namespace AcRVTDWGDataFormats
{
    public enum CoordSysUnits
    {
        FT,
        IN,
        M,
        CM,
        MM
    }
}

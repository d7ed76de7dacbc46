namespace CalviNor.Utils
{
    /// <summary>
    /// The COORD_TIP codes of the MOHID grid files (1 geographic WGS84, 2 UTM, as the grid reader reads them).
    /// </summary>
    public enum CoordinateSystemNumber
    {
        Geographic = 1,
        UTM = 2
    }
}

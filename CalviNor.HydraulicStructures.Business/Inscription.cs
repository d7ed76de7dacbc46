/*
 * Carries one inscription record: perimeter, block, plantation year, two identifier strings,
 * irrigation method, crop, area in hectares and a GeoAPI geometry, with no logic of its own.
 */
using GeoAPI.Geometries;

namespace CalviNor.HydraulicStructures.Business
{
    public class Inscription
    {
        public string Perimeter { get; set; }
        public string Block { get; set; }
        public int PlantationYear { get; set; }
        public string IDEquipedArea { get; set; }
        public string IDAreaInscrita { get; set; }
        public IGeometry Geometry { get; set; }
        public string IrrigationMethod { get; set; }
        public string Crop { get; set; }
        public double AreaInHa { get; set; }
    }
}

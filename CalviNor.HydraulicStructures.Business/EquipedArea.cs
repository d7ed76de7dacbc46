/*
 * Holds one equipped area's perimeter, block, name, area in hectares and GeoAPI geometry, with no
 * behaviour of its own.
 */
using System;
using GeoAPI.Geometries;

namespace CalviNor.HydraulicStructures.Business
{
    public class EquipedArea
    {
        public string Perimeter { get; set; }
        public string Block { get; set; }
        public string Name { get; set; }
        public Double AreaInHa { get; set; }
        public IGeometry Geometry { get; set; }
    }
}

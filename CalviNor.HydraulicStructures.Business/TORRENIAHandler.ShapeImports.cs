/*
 * Collects equipped areas from two database views or two shapefiles into plain EquipedArea
 * records, then files each under a perimeter, block and area unit with its hectares and geometry.
 * All lookups, new units and the final flush share one session scope. Every unit created is
 * appended to the in-memory list of all units, which is how later areas find perimeters and blocks
 * made earlier in the same run. The reservoir helper separately swaps each reservoir's geometry
 * for the shapefile polygon that intersects it.
 */
namespace CalviNor.HydraulicStructures.Business
{
    #region

    using System;
    using System.Collections.Generic;
    using System.Linq;

    using CalviNor.HydraulicStructures.DAL;
    using CalviNor.HydraulicStructures.Domain;

    using DotSpatial.Projections;

    using SharpMap.Data;
    using SharpMap.Data.Providers;

    using GeometryFactory = NetTopologySuite.Geometries.GeometryFactory;

    #endregion

    public static partial class TorreniaHandler
    {
        /// <summary>
        /// Builds the irrigation unit tree of the equipped areas (now and future): perimeter (Block) >
        /// block (SubBlock) > equipped area (Block, named after its id), as ImportAreasInscritas looks them up.
        /// Units already stored are kept. Rows come from the database views when IsPgSqlServer is set
        /// (area, perimeter, block, id, ..., WKB geometry), else from the two shapefiles.
        /// </summary>
        public static void ImportEquipedAreas(String shapeFileNameTaxar, String shapeFileNameFuture)
        {
            IList<EquipedArea> equipedAreas = new List<EquipedArea>();

            if (PT.FrameworkIntegration.DAL.BDManagerBaseClass.Instance.IsPgSqlServer)
            {
                var dalTORRENIA = new TORRENIA_DAL();
                // Each view row gives perimeter, block and id at positions 1 to 3 and the WKB
                // geometry as its last value; current areas come before future ones.
                foreach (var line in dalTORRENIA.GetAllAreasEquipadas().Concat(dalTORRENIA.GetAllFutureAreasEquipadas()))
                    equipedAreas.Add(new EquipedArea { Perimeter = Convert.ToString(line[1]), Block = Convert.ToString(line[2]), Name = Convert.ToString(line[3]), Geometry = SharpMap.Converters.WellKnownBinary.GeometryFromWKB.Parse((line.Last()) as byte[], GeometryFactory.Default) });
            }
            else
            {
                // The first shapefile is read before the second, so when both hold the same
                // perimeter, block and id, the second copy is skipped as already present.
                foreach (var shapeFileName in new[] { shapeFileNameTaxar, shapeFileNameFuture })
                {
                    var dataStore = new ShapeFile(shapeFileName);
                    dataStore.Open();
                    FeatureDataSet ds = new FeatureDataSet();
                    dataStore.ExecuteIntersectionQuery(dataStore.GetExtents(), ds);
                    foreach (FeatureDataRow row in ds.Tables[0].Rows)
                        equipedAreas.Add(new EquipedArea { Perimeter = Convert.ToString(row["PERIMETRO"]), Block = Convert.ToString(row["BLOCO"]), Name = Convert.ToString(row["ID_AREA_A_"]), Geometry = row.Geometry });
                    dataStore.Close();
                }
            }

            using (var scope = PT.FrameworkIntegration.DAL.BDManagerBaseClass.Instance.NewISessionScope())
            {
                var units = new HydraulicStructuresDAL(scope).IrrigationUnit.GetAll();

                foreach (var equipedArea in equipedAreas)
                {
                    // Geometry area is in square metres of the source projection.
                    equipedArea.AreaInHa = equipedArea.Geometry.Area / 10000;

                    // Perimeters are top-level units and blocks are matched under their perimeter,
                    // so one block name under two perimeters gives two units; a missing level is
                    // created as a Group or SubBlock unit.
                    var perimeter = units.SingleOrDefault(u => u.ParentUnit == null && u.Name == equipedArea.Perimeter)
                                    ?? newIrrigationUnit(scope, units, null, equipedArea.Perimeter, IrrigationUnit.IrrigationUnitTypes.Group);
                    var block = units.SingleOrDefault(u => u.ParentUnit == perimeter && u.Name == equipedArea.Block)
                                ?? newIrrigationUnit(scope, units, perimeter, equipedArea.Block, IrrigationUnit.IrrigationUnitTypes.SubBlock);
                    // An area already stored keeps its old area and geometry and adds nothing to
                    // the block outline.
                    if (units.Any(u => u.ParentUnit == block && u.Name == equipedArea.Name))
                        continue;

                    var unit = newIrrigationUnit(scope, units, block, equipedArea.Name, IrrigationUnit.IrrigationUnitTypes.Block);
                    unit.ExternalID = equipedArea.Name;
                    // Hectares were measured before reprojection, e.g. a 25000 m² polygon gives
                    // 2.5 ha.
                    unit.TotalAreaInHa = equipedArea.AreaInHa;
                    unit.Geometry = GeometryTransform.TransformGeometry(equipedArea.Geometry, FromETRS89ToWGS84.Source, FromETRS89ToWGS84.Target, GeometryFactory.Default);
                    // The block covers its equipped areas.
                    block.Geometry = block.Geometry == null ? unit.Geometry : block.Geometry.Union(unit.Geometry);
                }

                scope.Flush();
            }
        }

        /// <summary>
        /// Linking to the parent before saving, and appending to the shared list, lets the next
        /// area under the same perimeter or block reuse this unit instead of making a twin.
        /// </summary>
        private static IrrigationUnit newIrrigationUnit(PT.FrameworkIntegration.DAL.ISessionScope scope, IList<IrrigationUnit> units, IrrigationUnit parentUnit, String name, IrrigationUnit.IrrigationUnitTypes irrigationUnitType)
        {
            var unit = new IrrigationUnit { Name = name, IrrigationUnitType = irrigationUnitType };
            if (parentUnit != null)
                parentUnit.AddSubUnit(unit);
            scope.Save(unit);
            units.Add(unit);
            return unit;
        }

        /// <summary>
        /// Gives each reservoir the outline (D73, converted to WGS84) of the shapefile polygon that
        /// holds its location.
        /// </summary>
        private static void applyRealGeometryToReservoirs(SubSystem subSystem, String shapeFileName)
        {
            var dataStore = new ShapeFile(shapeFileName);
            dataStore.Open();
            for (uint i = 0; i < dataStore.GetFeatureCount(); i++)
            {
                var geometry = GeometryTransform.TransformGeometry(dataStore.GetGeometryByID(i), FromD73IGeoEToWGS84.Source, FromD73IGeoEToWGS84.Target, GeometryFactory.Default);
                // Matching uses the reservoir's current geometry, which is the polygon once
                // replaced, so a later polygon intersecting it replaces it again; reservoirs
                // without geometry never match.
                foreach (var reservoir in subSystem.ValleyDamedReservoirsInSubSystem.Where(r => r.Geometry != null && geometry.Intersects(r.Geometry)))
                    reservoir.Geometry = geometry;
            }
            dataStore.Close();
        }
    }
}

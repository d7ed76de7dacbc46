/*
 * Draws a line from each irrigation sub-block to its water source. GetDataAction wraps every
 * SubBlock unit in an IrrigationSubBlocksSourcesView, whose Geometry builds the two-point line on
 * first read and keeps it. Querying this layer does nothing.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using CalviNor.GIS.LayerManager.Style;
using CalviNor.Generic.Interfaces;
using CalviNor.HydraulicStructures.DAL;
using CalviNor.HydraulicStructures.Domain;
using GeoAPI.Geometries;
using NetTopologySuite.Geometries;
using PT.FrameworkIntegration.DAL;
using SharpMap.Layers;
using SharpMap.Styles;

namespace CalviNor.HydraulicStructures.UI
{
    public class IrrigationSubBlocksSources : IBusinessObjectLayerDataActions
    {
        private LayerStyle _layerStyle;

        public bool IsVariableLayer
        {
            get { return false; }
        }

        public LayerStyle LayerStyle
        {
            get { return _layerStyle; }
            set { _layerStyle = value; }
        }

        public IList GetDataAction()
        {
            using (ISessionScope sessionScope = BDManagerBaseClass.Instance.NewISessionScope())
            {
                var shDAL = new HydraulicStructuresDAL(sessionScope);
                var listIrrigationSubBlocks = shDAL.IrrigationUnit.GetAllQueryable().Where(x => x.IrrigationUnitType == Domain.IrrigationUnit.IrrigationUnitTypes.SubBlock).ToList();

                var outputList = new List<IrrigationSubBlocksSourcesView>();
                foreach (IrrigationUnit subBlock in listIrrigationSubBlocks)
                {
                    string sourceCode = string.Empty;

                    if (subBlock.Source != null)
                        sourceCode = subBlock.Source.Name;
                    // Every sub-block is wrapped whatever its source, so units without a source or
                    // without geometry still appear, with a null geometry.
                    outputList.Add(new IrrigationSubBlocksSourcesView(subBlock));
                }

                return outputList;
            }
        }

        public void DoQueryLayerAction(IList objects)
        {
        }

        public VectorStyle GetVectorStyle(object obj)
        {
            return null;
        }

        public bool HasCustomVectorStyle
        {
            get { return false; }
        }

        /// <summary>
        /// Adapts one IrrigationUnit to IDrawableBusinessObject, with the unit name as its label
        /// and a derived link line as its geometry.
        /// </summary>
        public class IrrigationSubBlocksSourcesView : IDrawableBusinessObject
        {
            IrrigationUnit _unit;
            private bool _isSelected;

            /// <summary>
            /// Holds the link line. It stays null until all three geometries exist, and the setter
            /// can replace it.
            /// </summary>
            private IGeometry _geometry = null;

            public IrrigationSubBlocksSourcesView(IrrigationUnit unit)
            {
                _unit = unit;
            }

            public IGeometry Geometry
            {
                get
                {
                    // The line is built only when the unit geometry, the source and the source
                    // geometry are all present. Otherwise the cached value is returned, which is
                    // null unless the setter stored one.
                    if (_unit.Geometry != null && _unit.Source != null && _unit.Source.Geometry != null)
                    {
                        // Once built or set, the value is kept and is not rebuilt when the unit's
                        // geometries change.
                        if (_geometry == null)
                        {
                            // The sub-block end is its centroid. For a line source, NumPoints / 2
                            // - 1 picks the vertex: 6 points give index 2, the third vertex, and 5
                            // points give index 1; any other source geometry uses its centroid.
                            Coordinate cSubBlock = _unit.Geometry.Centroid.Coordinate;
                            //Tenemos en cuenta si es un lineString, para poner la coordenada a medias de este
                            Coordinate cSource = _unit.Source.Geometry is ILineString ? ((ILineString)_unit.Source.Geometry).GetCoordinateN(_unit.Source.Geometry.NumPoints / 2 - 1) : _unit.Source.Geometry.Centroid.Coordinate;
                            _geometry = new LineString(new Coordinate[] { cSubBlock, cSource });
                        }
                    }
                    return _geometry;
                }
                set
                {
                    _geometry = value;
                }
            }

            public string Name
            {
                get { return _unit.Name; }
            }

            public string LabelProperty
            {
                get { return Name; }
            }


            public bool IsSelected
            {
                get
                {
                    return _isSelected;
                }
                set
                {
                    _isSelected = value;
                }
            }
        }
    }

}

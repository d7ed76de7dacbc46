/*
 * Three HDF layer types each load their data once, inside the base constructor call, through a
 * static load. The file is opened and disposed there, so the layer keeps only the loaded data.
 * Each layer also stores its constructor arguments joined with '|' as ConstructorInfo.
 * RebuildFromInfo splits that string back and calls the same constructor, so the order of values
 * passed to Info must match the indices used in RebuildFromInfo. No argument may contain '|', or
 * the parts shift.
 */
using System.Globalization;
using System.Linq;
using CalviNor.GIS.LayerManager;
using CalviNor.Shared.Business;
using CalviNor.Shared.Domain;

namespace SharpMap.Layers
{
    /// <summary>
    /// Finds the data set of a parameter at an instant (0 is the first) in a MOHID results file, and writes and
    /// reads the constructor information the layer manager file keeps for the HDF layers.
    /// </summary>
    internal static class HDFLayers
    {
        internal static string DataSetPath(HDFFile file, string parameterName, int instant)
        {
            // The data sets of the parameter are sorted by DataSetIndex, and the instant picks by
            // position. With indices 3, 1 and 2, instant 1 selects index 2. An instant at or past
            // the count throws ArgumentOutOfRangeException.
            return file.HDFDataSets.Where(d => d.Parameter.Name == parameterName).OrderBy(d => d.DataSetIndex).ElementAt(instant).FullDataSetPath;
        }

        internal static string Info(params object[] values)
        {
            // Invariant culture keeps numbers parseable in any locale. Booleans are written as
            // True or False, which bool.Parse reads back. A null value becomes an empty part, so a
            // null root group is rebuilt as an empty string. For example, Info("a.hdf5", "t", 2,
            // true) gives "a.hdf5|t|2|True".
            return string.Join("|", values.Select(v => string.Format(CultureInfo.InvariantCulture, "{0}", v)));
        }

        internal static string[] Parts(string info)
        {
            // Split keeps empty parts, so the number of parts always equals the number of values
            // written.
            return info.Split('|');
        }
    }

    /// <summary>
    /// A parameter of a grid based results file at one instant, drawn as grid data (the surface layer of a 3D
    /// parameter, or the bottom one when bottomLayer is set).
    /// </summary>
    public class HDFGridDataAnimation : FastGridDataLayer, IPresistableLayer
    {
        private readonly string info;

        /// <summary>
        /// load runs before this body, so the file has already been read and closed when FileName
        /// is set.
        /// </summary>
        public HDFGridDataAnimation(string layerName, string fileName, string parameterName, string mappingElement, int instant, bool geographic, string rootGroup, bool bottomLayer)
            : base(layerName, load(fileName, parameterName, mappingElement, instant, geographic, rootGroup, bottomLayer))
        {
            FileName = fileName;
            ParameterName = parameterName;
            info = HDFLayers.Info(fileName, parameterName, mappingElement, instant, geographic, rootGroup, bottomLayer);
        }

        public string FileName { get; private set; }
        public string ParameterName { get; private set; }

        public string ConstructorInfo
        {
            get { return info; }
        }

        public static HDFGridDataAnimation RebuildFromInfo(string layerName, string info)
        {
            var p = HDFLayers.Parts(info);
            // Parts are read in Info order: file, parameter, mapping element, instant, geographic,
            // root group, bottom flag.
            return new HDFGridDataAnimation(layerName, p[0], p[1], p[2], int.Parse(p[3]), bool.Parse(p[4]), p[5], bool.Parse(p[6]));
        }

        private static GridData load(string fileName, string parameterName, string mappingElement, int instant, bool geographic, string rootGroup, bool bottomLayer)
        {
            using (var file = HDFFileHandler.LoadGridBasedHDFFile(fileName, rootGroup, geographic))
                return file.GetGridData(HDFLayers.DataSetPath(file, parameterName, instant), mappingElement, bottomLayer ? 1 : int.MaxValue);
        }
    }

    /// <summary>
    /// The X and Y components of a vector parameter of a grid based results file at one instant, drawn as arrows.
    /// </summary>
    public class HDFVectorAnimation : FastGridVectorFieldLayer, IPresistableLayer
    {
        private readonly string info;

        public HDFVectorAnimation(string layerName, string fileName, string parameterName, string mappingElement, int instant, bool geographic, string rootGroup)
            : base(layerName, load(fileName, parameterName, mappingElement, instant, geographic, rootGroup))
        {
            FileName = fileName;
            ParameterName = parameterName;
            info = HDFLayers.Info(fileName, parameterName, mappingElement, instant, geographic, rootGroup);
        }

        public string FileName { get; private set; }
        public string ParameterName { get; private set; }

        public string ConstructorInfo
        {
            get { return info; }
        }

        public static HDFVectorAnimation RebuildFromInfo(string layerName, string info)
        {
            var p = HDFLayers.Parts(info);
            return new HDFVectorAnimation(layerName, p[0], p[1], p[2], int.Parse(p[3]), bool.Parse(p[4]), p[5]);
        }

        private static GridVectorField load(string fileName, string parameterName, string mappingElement, int instant, bool geographic, string rootGroup)
        {
            string nameX, nameY;
            // TranslateXYNames gives the names of the X and Y component parameters; both
            // components are then read at the same instant.
            ParameterManager.Instance.TranslateXYNames(parameterName, out nameX, out nameY);
            using (var file = HDFFileHandler.LoadGridBasedHDFFile(fileName, rootGroup, geographic))
                return file.GetVectorField(HDFLayers.DataSetPath(file, nameX, instant), HDFLayers.DataSetPath(file, nameY, instant), mappingElement, int.MaxValue);
        }
    }

    /// <summary>
    /// The particles of a lagrangian results file at one instant, coloured by a parameter.
    /// </summary>
    public class HDFParticleAnimation : FastPointLayer, IPresistableLayer
    {
        private readonly string info;

        public HDFParticleAnimation(string layerName, string fileName, string parameterName, int instant, bool geographic, string rootGroup)
            : base(layerName, load(fileName, parameterName, instant, geographic, rootGroup), geographic ? LayerManager.WGS84_Proj4String : null)
        {
            FileName = fileName;
            ParameterName = parameterName;
            info = HDFLayers.Info(fileName, parameterName, instant, geographic, rootGroup);
        }

        public string FileName { get; private set; }
        public string ParameterName { get; private set; }

        public string ConstructorInfo
        {
            get { return info; }
        }

        public static HDFParticleAnimation RebuildFromInfo(string layerName, string info)
        {
            var p = HDFLayers.Parts(info);
            return new HDFParticleAnimation(layerName, p[0], p[1], int.Parse(p[2]), bool.Parse(p[3]), p[4]);
        }

        private static GeoAPI.Geometries.IPoint[] load(string fileName, string parameterName, int instant, bool geographic, string rootGroup)
        {
            using (var file = HDFFileHandler.LoadParticleBasedHDFFile(fileName, rootGroup, geographic))
                return file.GetParticles(HDFLayers.DataSetPath(file, parameterName, instant), parameterName, geographic).ToArray();
        }
    }
}

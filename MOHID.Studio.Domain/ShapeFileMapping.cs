/*
 * Serializable pair linking a shapefile feature name to a numeric value.
 */
namespace MOHID.Studio.Domain
{
    using System.Xml.Serialization;
    using System;

    #region Serialization Objects

    [Serializable]
    public class ShapeFileMapping
    {
        #region Constructors

        /// <summary>
        /// XML serialization requires this parameterless constructor to create instances.
        /// </summary>
        public ShapeFileMapping()
        {
        }

        public ShapeFileMapping(string feature, double value)
        {
            this.ShapeFileFeature = feature;
            this.Value = value;
        }

        #endregion

        public string ShapeFileFeature { get; set; }
        public double Value { get; set; }
    }

    #endregion

}

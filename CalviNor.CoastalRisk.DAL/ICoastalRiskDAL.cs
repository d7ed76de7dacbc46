namespace CalviNor.CoastalRisk.DAL
{
    /// <summary>
    /// Interface que contém os atributos das várias DAL's do sistema.
    /// </summary>
    public interface ICoastalRiskDAL
    {
        #region -- Properties --

        /// <summary>
        /// DAL's para operaçőes no objecto GeoLocation
        /// </summary>
        IGeoLocationDAL GeoLocation { get; set; }
        /// <summary>
        /// DAL for GeoLocationIndexes records.
        /// </summary>
        IGeoLocationIndexesDAL GeoLocationIndexes { get; set; }
       
        /// <summary>
        /// DALs for the geo and vessel risk records; each can be replaced through its setter.
        /// </summary>
        IGeoLocationRiskDAL GeoLocationRisk { get; set; }
        IVesselRiskDAL VesselRisk { get; set; }
        IVesselGeoLocationRiskDAL VesselGeoLocationRisk { get; set; }
        #endregion
    }
}

using PT.FrameworkIntegration.DAL;


namespace CalviNor.CoastalRisk.DAL
{
    /// <summary>
    /// Inicializa a implementaçăo e as DAL's de cada entidade do sistema na Infra-Structure do projecto.
    /// </summary>
    public class CoastalRiskDAL : ICoastalRiskDAL
    {
        #region -- Private members --

        /// <summary>
        /// Each field holds one entity DAL; the constructor fills all five, but the public setters
        /// let callers swap any of them afterwards.
        /// </summary>
        private IGeoLocationDAL _geoLocation;
        private IGeoLocationIndexesDAL _geoLocationIndexes;
        private IGeoLocationRiskDAL _geoLocationRisk;
        private IVesselRiskDAL _vesselRisk;
        private IVesselGeoLocationRiskDAL _vesselGeoLocationRisk;

        #endregion

        #region -- Public Properties --

        /// <summary>
        /// Obtém ou define a DAL utilizada para as operaçőes do tipo GeoLocation.
        /// </summary>
        public IGeoLocationDAL GeoLocation
        {
            get { return this._geoLocation; }
            set { this._geoLocation = value; }
        }

        /// <summary>
        /// DAL for GeoLocationIndexes records; filled by the constructor from the shared scope.
        /// </summary>
        public IGeoLocationIndexesDAL GeoLocationIndexes
        {
            get { return this._geoLocationIndexes; }
            set { this._geoLocationIndexes = value; }
        }


        /// <summary>
        /// DAL for GeoLocationRisk records; filled by the constructor from the shared scope.
        /// </summary>
        public IGeoLocationRiskDAL GeoLocationRisk
        {
            get { return this._geoLocationRisk; }
            set { this._geoLocationRisk = value; }
        }

        /// <summary>
        /// DAL for VesselRisk records; filled by the constructor from the shared scope.
        /// </summary>
        public IVesselRiskDAL VesselRisk
        {
            get { return this._vesselRisk; }
            set { this._vesselRisk = value; }
        }

        /// <summary>
        /// DAL for VesselGeoLocationRisk records; filled by the constructor from the shared scope.
        /// </summary>
        public IVesselGeoLocationRiskDAL VesselGeoLocationRisk
        {
            get { return this._vesselGeoLocationRisk; }
            set { this._vesselGeoLocationRisk = value; }
        }
        #endregion

        #region -- Constructors --

        /// <summary>
        /// Inicializa o CoastalRiskDal para a SessionScope indicada.
        /// </summary>
        /// <param name="scope">Scope</param>
        public CoastalRiskDAL(ISessionScope scope)
        {
            // All five DALs share the same scope, so they use one session and the entities they
            // load belong to the same session.
            this.GeoLocation = new GeoLocationDAL(scope);
            this.GeoLocationIndexes = new GeoLocationIndexesDAL(scope);
            this.GeoLocationRisk = new GeoLocationRiskDAL(scope);
            this.VesselRisk = new VesselRiskDAL(scope);
            this.VesselGeoLocationRisk = new VesselGeoLocationRiskDAL(scope);
        }
        #endregion
    }
}

/*
 * Implements the connector repository on NHibernate through the session reached from the scope
 * passed to DALBase.
 */
using CalviNor.HydraulicStructures.Domain;
using System.Collections.Generic;
using PT.FrameworkIntegration.DAL;
using NHibernate.Criterion;

namespace CalviNor.HydraulicStructures.DAL
{
    public class WaterObjectConnectorDAL : DALBase<WaterObjectConnector>, IWaterObjectConnectorDAL
    {
        public WaterObjectConnectorDAL(PT.FrameworkIntegration.DAL.ISessionScope sc) : base(sc) { }


        /// <summary>
        /// Builds a criteria query on the scope's current session matching ConnectorType equal to
        /// PumpingStation or PowerPlant, so connectors of any other type are left out and the list
        /// comes back empty when none match.
        /// </summary>
        public IList<WaterObjectConnector> GetAllPowerPlantsAndPumpingStation() {
            return this.Scope.Session.CreateCriteria(typeof(WaterObjectConnector))
                .Add(
                        Restrictions.Or(
                            Restrictions.Eq("ConnectorType", WaterObjectConnector.ConnectorTypes.PumpingStation)
                            , Restrictions.Eq("ConnectorType", WaterObjectConnector.ConnectorTypes.PowerPlant)
                            )
                    )
                .List<WaterObjectConnector>();
        }
    }
}

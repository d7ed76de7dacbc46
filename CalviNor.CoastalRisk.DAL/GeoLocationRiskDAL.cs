/*
 * Queries GeoLocationRisk records through the shared session, either within a time window with
 * each GeoLocation loaded in the same query, or for a single location.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using PT.FrameworkIntegration.DAL;
using CalviNor.CoastalRisk.Domain;
using NHibernate.Criterion;
using NHibernate;

namespace CalviNor.CoastalRisk.DAL
{
    public class GeoLocationRiskDAL : DALBase<GeoLocationRisk>, IGeoLocationRiskDAL
    {
        #region -- Constructors --
        public GeoLocationRiskDAL(ISessionScope sc) : base(sc) { }

        #endregion

        #region IGeoLocationRiskDAL Members

        public System.Collections.Generic.IList<GeoLocationRisk> GetByTimeWindow(DateTime dateTimeBegin, DateTime dateTimeEnd)
        {
            System.Diagnostics.Stopwatch _stopWatch = new System.Diagnostics.Stopwatch();
            _stopWatch.Start();

            // Between is inclusive at both ends, so a risk stamped exactly at dateTimeEnd is
            // returned; the join fetch brings in each GeoLocation with its risk, and the distinct
            // transformer drops repeated root entities that the join can produce.
            IList<GeoLocationRisk> list = this.Scope.Session.CreateCriteria(typeof(GeoLocationRisk))
                .Add(Restrictions.Between("DateTime", dateTimeBegin, dateTimeEnd))
                .SetFetchMode("GeoLocation", FetchMode.Join)
                .SetResultTransformer(new NHibernate.Transform.DistinctRootEntityResultTransformer())
                .List<GeoLocationRisk>();

            _stopWatch.Stop();
            // Writes the query's elapsed milliseconds to the console; the returned list is not
            // affected.
            Console.WriteLine("CreateCriteria geo: " + _stopWatch.ElapsedMilliseconds);
            _stopWatch.Reset();

            return list;
        }

        public IList<GeoLocationRisk> GetRisksByGeoLocation(GeoLocation geo)
        {
            return this.Scope.Session.CreateCriteria(typeof(GeoLocationRisk))
                .Add(Restrictions.Eq("GeoLocation", geo)).List<GeoLocationRisk>();
        }

        #endregion
    }
}

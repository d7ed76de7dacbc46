/*
 * Reads TimeSeries entities through the NHibernate session exposed by the base class's Scope,
 * using a mix of HQL strings and Criteria queries. Each method runs one query and returns its list
 * or single row; a few then filter or sort the result in memory with LINQ. A series counts as
 * measured when its ModelDomainName is null and as modelled when it is set. No method writes to
 * the session.
 */
using  System;
using  System.Collections.Generic;
using  System.Linq;

using CalviNor.Shared.Domain;
using PT.FrameworkIntegration.DAL;
using  NHibernate.Criterion;
using  NHibernate.Transform;

namespace CalviNor.Shared.DAL
{
    public class TimeSeriesDAL : DALBase<TimeSeries>, ITimeSeriesDAL
    {
        public TimeSeriesDAL( ISessionScope sc )
            : base( sc )
        {
        }

        public IList<TimeSeries> GetByParameter(Parameter Parameter)
        {
            return Scope.Session.CreateQuery("from TimeSeries TS where TS.Parameter = :Parameter")
                .SetParameter("Parameter", Parameter).List<TimeSeries>();
        }

        /// <summary>
        /// Joins each series to its values through the tsv alias and keeps series with at least one
        /// value inside the inclusive startDate–endDate range. The join yields one row per matching
        /// value, so DistinctRootEntityResultTransformer collapses them to one entity per series; a
        /// series with 30 values in range comes back once. The station check then runs in memory,
        /// so every series of that parameter and type with values in range is loaded first. A null
        /// ms throws once the list is non-empty.
        /// </summary>
        public IList<TimeSeries> GetByParameterMonitoringStationAndDate( Parameter parameter, MonitoringStation ms, TimeSeries.TimeSeriesTypes type, DateTime startDate, DateTime endDate )
        {
            var list = Scope.Session.CreateCriteria(typeof (TimeSeries))
                .CreateAlias("Values", "tsv")
                .Add( Restrictions.Eq( "Parameter", parameter ) )
                .Add( Restrictions.Eq("TimeSeriesType", type ) )
                .Add( Restrictions.Between( "tsv.Instant", startDate, endDate ) )
                .SetResultTransformer( new DistinctRootEntityResultTransformer() ).List<TimeSeries>();

            /*  filter by monitoringStationName, since TimeSeriesValue have no MonitoringStatuionName property */
            return list.Where( t => t.MonitoringStationName == ms.Name ).ToList();
        }

        /// <summary>
        /// UniqueResult returns null when nothing matches and throws if two series share this
        /// parameter, station and type.
        /// </summary>
        public TimeSeries GetByParameterMonitoringStationAndType( Parameter parameter, MonitoringStation ms, TimeSeries.TimeSeriesTypes type)
        {
            return Scope.Session.CreateCriteria(typeof(TimeSeries))
                .Add(Restrictions.Eq("Parameter", parameter))
                    .Add(Restrictions.Eq("MonitoringStation", ms))
                        .Add(Restrictions.Eq("TimeSeriesType", type)).UniqueResult<TimeSeries>();
        }

        /// <summary>
        /// String-keyed form of GetByParameterMonitoringStationAndType. The parameter is matched on
        /// DisplayName, the station on Name, and the type string is converted by
        /// TimeSeries.GetTypesValue. Both aliases are inner joins, so series lacking either
        /// association can't match.
        /// </summary>
        public TimeSeries GetByParameterNameMonitoringStationNameAndType( string parameter, string ms, string type )
        {
            return Scope.Session.CreateCriteria(typeof(TimeSeries)).
                CreateAlias("Parameter", "param").CreateAlias("MonitoringStation", "mstation").
                Add(Restrictions.Eq("param.DisplayName", parameter)).
                    Add(Restrictions.Eq("mstation.Name", ms)).
                        Add(Restrictions.Eq("TimeSeriesType", TimeSeries.GetTypesValue( type ))).UniqueResult<TimeSeries>();
            
        }

        /// <summary>
        /// This method is absent from ITimeSeriesDAL, so only callers holding the concrete type can
        /// reach it. A null modelDomainName makes the SQL equality fail, so measured series never
        /// come back here.
        /// </summary>
        public IList<TimeSeries> GetByParameterAndModelDomain(Parameter parameter, string modelDomainName)
        {
            return Scope.Session.CreateQuery("from TimeSeries TS where TS.Parameter = :Parameter and TS.ModelDomainName = :ModelDomainName")
                .SetEntity("Parameter", parameter)
                .SetString("ModelDomainName", modelDomainName)
                .List<TimeSeries>();
        }

        /// <summary>
        /// Also absent from ITimeSeriesDAL. It filters by plain equality on both the station entity
        /// and the domain name.
        /// </summary>
        public IList<TimeSeries> GetByMonitoringStationAndModelDomain(MonitoringStation monitoringStation, string modelDomainName)
        {
            return Scope.Session.CreateCriteria(typeof(TimeSeries))
                .Add(Restrictions.Eq("MonitoringStation", monitoringStation))
                .Add(Restrictions.Eq("ModelDomainName", modelDomainName))
                .List<TimeSeries>();
        }

        /// <summary>
        /// Only a null ModelDomainName marks a series as measured; an empty string counts as
        /// modelled here.
        /// </summary>
        public IList<TimeSeries> GetMeasured()
        {
            return Scope.Session.CreateCriteria(typeof(TimeSeries))
                .Add(Restrictions.IsNull("ModelDomainName"))
                .List<TimeSeries>();
        }

        public IList<TimeSeries> GetMeasuredByParameter( Parameter p )
        {
            IList<TimeSeries> list = Scope.Session.CreateCriteria(typeof (TimeSeries))
                .Add(Restrictions.IsNull("ModelDomainName"))
                    .Add( Restrictions.Eq( "Parameter", p ) )
                        .List<TimeSeries>();

            // Skips sorting for zero or one element. OrderBy is stable, so series with equal
            // NameWithoutParameter keep their database order.
            if ( list.Count > 1 )
                list = list.OrderBy(ts => ts.NameWithoutParameter).ToList();

            return list;
        }

        /// <summary>
        /// Counterpart of GetMeasured: any non-null ModelDomainName, including an empty one, makes
        /// a series modelled.
        /// </summary>
        public IList<TimeSeries> GetModelled()
        {
            return Scope.Session.CreateCriteria(typeof(TimeSeries))
                .Add(Restrictions.IsNotNull("ModelDomainName"))
                .List<TimeSeries>();
        }

        public IList<TimeSeries> GetModelledByParameterAndModelDomain( Parameter p, string modelDomainName )
        {
            IList<TimeSeries> list = Scope.Session.CreateCriteria(typeof (TimeSeries))
                .Add(Restrictions.Eq("Parameter", p))
                    .Add(Restrictions.Eq("ModelDomainName", modelDomainName))
                        .List<TimeSeries>();

            // Same in-memory sort guard as GetMeasuredByParameter, keyed on Name here.
            if ( list.Count > 1 )
                list = list.OrderBy( ts => ts.Name ).ToList();

            return list;
        }

        /// <summary>
        /// The database returns each domain name once. The null name of measured series and any
        /// empty name are then dropped in memory, so a database holding only measured series yields
        /// an empty list.
        /// </summary>
        public IList<string> GetModelDomainNames()
        {
            IList<String> list;

            list = Scope.Session.CreateQuery("select distinct TS.ModelDomainName from TimeSeries TS").List<String>();

            return list.Where( s => !String.IsNullOrEmpty( s ) ).ToList();
        }

        /// <summary>
        /// join fetch loads each series' MonitoringStation in the same query, so later reads of the
        /// station issue no further query per series. As an inner join, it leaves out series
        /// without a station.
        /// </summary>
        public IList<TimeSeries> GetAllWithStationName()
        {
            return Scope.Session.CreateQuery("from TimeSeries TS join fetch TS.MonitoringStation").List<TimeSeries>();
                
        }

        public IList<TimeSeries> GetByMonitoringStation( MonitoringStation ms )
        {
            return Scope.Session.CreateCriteria(typeof(TimeSeries))
                .Add(Restrictions.Eq("MonitoringStation", ms))
                .List<TimeSeries>();
        }
    }
}

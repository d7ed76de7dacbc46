/*
 * Finds model runs of one domain, either by an exact start and end pair or by covering a given
 * time window; both queries are HQL with the domain bound as an entity.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using PT.FrameworkIntegration.DAL;
using MOHID.Operational.Domain;
using NHibernate;

namespace MOHID.Operational.DAL
{
    public interface IModelRunDAL : IDALBase<ModelRun>
    {
        ModelRun GetByModelDomainAndTimeWindow(ModelDomain ModelDomain, DateTime startInstant, DateTime endInstant);

        IList<ModelRun> GetByModelDomainAndInTimeWindow(ModelDomain modelDomain, DateTime startInstant,
            DateTime endInstant);
    }

    public class ModelRunDAL : DALBase<ModelRun>, IModelRunDAL
    {
        public ModelRunDAL(ISessionScope scope) : base(scope) { }

        public ModelRun GetByModelDomainAndTimeWindow(ModelDomain ModelDomain, DateTime startInstant, DateTime endInstant)
        {
            // Both instants must equal the stored ones exactly; UniqueResult gives null on no
            // match and throws if two runs share the same domain and span.
            return Scope.Session.CreateQuery("from ModelRun mr where mr.ModelDomain = :md and mr.StartInstant = :startInstant and mr.EndInstant = :endInstant").SetEntity("md", ModelDomain)
                .SetDateTime("startInstant", startInstant).SetDateTime("endInstant", endInstant).UniqueResult<ModelRun>();
        }


        public IList<ModelRun> GetByModelDomainAndInTimeWindow(ModelDomain modelDomain, DateTime startInstant,
            DateTime endInstant)
        {
            // Keeps only runs that contain the whole window: for 06:00–18:00, a run from 00:00 to
            // 24:00 passes, but one starting at 12:00 fails because it starts after 06:00.
            var list =
                Scope.Session.CreateQuery(
                    "from ModelRun mr where mr.ModelDomain = :md and mr.StartInstant <= :startInstant and mr.EndInstant >= :endInstant")
                    .SetEntity("md", modelDomain).SetDateTime("startInstant", startInstant)
                    .SetDateTime("endInstant", endInstant).List<ModelRun>();

            return list.OrderBy(m => m.StartInstant).ToList();
        }

    }
}

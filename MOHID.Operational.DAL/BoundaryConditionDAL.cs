/*
 * Data-access class for BoundaryCondition records that adds no queries of its own; everything it
 * offers comes from DALBase through the session scope passed in.
 */
using System.ComponentModel.Design;
using PT.FrameworkIntegration.DAL;
using MOHID.Operational.Domain;
using NHibernate;
using NHibernate.Criterion;
using CalviNor.Shared.Domain;

namespace MOHID.Operational.DAL
{
    public interface IBoundaryConditionDAL : IDALBase<BoundaryCondition>
    {
    }

    public class BoundaryConditionDAL : DALBase<BoundaryCondition>, IBoundaryConditionDAL
    {
        public BoundaryConditionDAL(ISessionScope scope) : base(scope) {}
    }
}

/*
 * Extends the inherited IrrigationUnit access with Criteria queries that filter on the
 * IrrigationUnitType property and, for sub-blocks, on the parent unit. Each query runs on the
 * session of the scope given to the constructor and returns a list, which is empty when nothing
 * matches.
 */
using System.Collections.Generic;

using CalviNor.HydraulicStructures.Domain;
using PT.FrameworkIntegration.DAL;

using NHibernate.Criterion;

namespace CalviNor.HydraulicStructures.DAL
{
	public class IrrigationUnitDAL : DALBase<IrrigationUnit>,IIrrigationUnitDAL
	{
		public IrrigationUnitDAL(ISessionScope sc)
			: base(sc)
		{
		}

        /// <summary>
        /// Gives the same result as GetByType called with the Block value.
        /// </summary>
        public IList<IrrigationUnit> GetAllBlocks()
        {
            return this.Scope.Session
                       .CreateCriteria(typeof (IrrigationUnit))
                       .Add(Restrictions.Eq("IrrigationUnitType", IrrigationUnit.IrrigationUnitTypes.Block))
                       .List<IrrigationUnit>();
        }

        /// <summary>
        /// Both restrictions must hold, so the result has only SubBlock units whose ParentUnit is
        /// the given unit; blocks under that parent are left out.
        /// </summary>
        public IList<IrrigationUnit> GetAllSubBlocks(IrrigationUnit parentIrrigationUnit)
        {
            return this.Scope.Session
                       .CreateCriteria(typeof (IrrigationUnit))
                       .Add(Restrictions.Eq("IrrigationUnitType", IrrigationUnit.IrrigationUnitTypes.SubBlock))
                       .Add(Restrictions.Eq("ParentUnit", parentIrrigationUnit))
                       .List<IrrigationUnit>();
        }

        public IList<IrrigationUnit> GetByType(IrrigationUnit.IrrigationUnitTypes irrigationUnitType)
        {
            return this.Scope.Session
                       .CreateCriteria(typeof (IrrigationUnit))
                       .Add(Restrictions.Eq("IrrigationUnitType", irrigationUnitType))
                       .List<IrrigationUnit>();
        }
	}
	
}

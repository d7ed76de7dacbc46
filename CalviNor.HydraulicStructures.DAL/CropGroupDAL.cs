/*
 * Adds one Criteria query that returns only crop groups having water needs values.
 */
using System.Collections.Generic;

using CalviNor.HydraulicStructures.Domain;
using NHibernate.Criterion;
using NHibernate.Transform;
using PT.FrameworkIntegration.DAL;

namespace CalviNor.HydraulicStructures.DAL
{
	public class CropGroupDAL : DALBase<CropGroup>,ICropGroupDAL
	{
		public CropGroupDAL(ISessionScope sc)
			: base(sc)
		{
		}

        public IList<CropGroup> GetAllWithWaterNeeds()
        {
            // CreateAlias inner-joins, which drops groups without values; a group with 2 needs of
            // 3 values each makes 6 joined rows, and the transformer collapses them to one.
            return Scope.Session
                    .CreateCriteria<CropGroup>()
                    .CreateAlias("WaterNeeds", "wn")
                    .CreateAlias("wn.WaterNeedsValues", "wnv")
                    .SetResultTransformer(new DistinctRootEntityResultTransformer())
                    .List<CropGroup>();
        }
		
	}

	
}

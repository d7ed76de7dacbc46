/*
 * Adds to IParameterDAL a way to list the parameters found in a domain's HDF output, using the
 * DAL's own session scope. It loads the domain's run links and collects the Parameter of every
 * data set in each linked file, and Distinct then drops repeats.
 */
using System.Collections.Generic;
using System.Linq;
using CalviNor.Shared.DAL;
using CalviNor.Shared.Domain;
using MOHID.Operational.Domain;
using NHibernate.Criterion;

namespace MOHID.Operational.DAL
{
    public static class ParameterExDAL
    {public static IList<Parameter> GetByModelDomain(this IParameterDAL dal, ModelDomain domain)
        {
            var files = dal.Scope.Session.CreateCriteria(typeof ( HDFFileInModelRun )).CreateAlias( "ModelRun", "mr" )
               .Add( Restrictions.Eq( "mr.ModelDomain", domain)).List< HDFFileInModelRun>();

            IList< Parameter> list = new List< Parameter>();

            foreach ( HDFFileInModelRun f in files)
            {
                foreach ( var ds in f.HDFFile.HDFDataSets)
                {
                    list.Add(ds.Parameter);
                }
            }

            return list.Distinct().ToList();
        }
    }
}

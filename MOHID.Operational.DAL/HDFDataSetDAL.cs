/*
 * Finds HDF data sets belonging to a model domain, optionally narrowed by parameter and time.
 * Every query first loads the HDFFileInModelRun links whose model run belongs to the domain, then
 * walks each linked HDFFile's data set collection in memory, filters there, and sorts the result
 * by DataSetInstant. Parameters are matched by Name rather than by entity. A file linked to
 * several runs contributes its data sets once per link, because nothing removes repeats.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CalviNor.Shared.Domain;
using PT.FrameworkIntegration.DAL;
using MOHID.Operational.Domain;
using NHibernate.Criterion;

namespace MOHID.Operational.DAL
{
    public interface IHDFDatasetDAL : IDALBase<HDFDataSet>
    {
        IList<HDFDataSet> GetByModelDomain(ModelDomain ModelDomain);
        IList<HDFDataSet> GetByModelDomainAndParameter(ModelDomain ModelDomain, Parameter Parameter);
        IList<HDFDataSet> GetByModelDomainAndTime(ModelDomain ModelDomain, DateTime StartInstant, DateTime FinalInstant);

        IList<HDFDataSet> GetByModelDomainParameterAndTime(ModelDomain ModelDomain, Parameter Parameter,
            DateTime StartInstant, DateTime FinalInstant);

        HDFDataSet GetHDFDataSet(ModelDomain ModelDomain, Parameter Parameter, DateTime Instant, bool Before);
    }

    public class HDFDataSetDAL : DALBase<HDFDataSet>, IHDFDatasetDAL
    {
        public HDFDataSetDAL(ISessionScope sc) : base(sc) {}

        public IList<HDFDataSet> GetByModelDomain(ModelDomain ModelDomain)
        {
            // The alias lets the criterion reach ModelDomain on the joined ModelRun; only this
            // restriction runs in the database.
            IList<HDFFileInModelRun> files = Scope.Session.CreateCriteria(typeof (HDFFileInModelRun)).CreateAlias("ModelRun", "mr")
                .Add(Restrictions.Eq("mr.ModelDomain", ModelDomain)).List<HDFFileInModelRun>();

            IList<HDFDataSet> list = new List<HDFDataSet>();

            foreach (HDFFileInModelRun f in files)
            {
                foreach (var ds in f.HDFFile.HDFDataSets)
                {
                    list.Add(ds);
                }
            }

            // OrderBy is stable, so data sets with equal instants stay in the order their files
            // were visited.
            return list.OrderBy(ds => ds.DataSetInstant).ToList();
        }

        public IList<HDFDataSet> GetByModelDomainAndParameter(ModelDomain ModelDomain, Parameter Parameter)
        {
            IList<HDFFileInModelRun> files = Scope.Session.CreateCriteria(typeof ( HDFFileInModelRun)).CreateAlias( "ModelRun", "mr" )
               .Add( Restrictions.Eq( "mr.ModelDomain", ModelDomain)).List< HDFFileInModelRun>();

            IList< HDFDataSet> list = new List< HDFDataSet>();

            foreach ( HDFFileInModelRun f in files)
            {
                // Comparison is by Parameter.Name, so a different Parameter instance with the same
                // name still matches.
                foreach ( HDFDataSet ds in f.HDFFile.HDFDataSets.Where( ds => ds.Parameter.Name == Parameter.Name))
                {
                    list.Add(ds);
                }
            }

            return list.OrderBy(ds => ds.DataSetInstant).ToList();
        }

        public IList<HDFDataSet> GetByModelDomainAndTime(ModelDomain ModelDomain, DateTime StartInstant,
            DateTime FinalInstant)
        {
            // Keeps runs whose span overlaps the window, bounds inclusive: for a 10:00–12:00
            // window, a run from 11:00 to 14:00 passes because it ends at or after 10:00 and
            // starts at or before 12:00.
            IList<HDFFileInModelRun> files = Scope.Session.CreateCriteria(typeof (HDFFileInModelRun)).CreateAlias("ModelRun", "mr")
                .Add(Restrictions.Eq("mr.ModelDomain", ModelDomain))
                .Add(Restrictions.Ge("mr.EndInstant", StartInstant))
                .Add(Restrictions.Le("mr.StartInstant", FinalInstant)).List<HDFFileInModelRun>();

            IList<HDFDataSet> list = new List<HDFDataSet>();

            foreach (HDFFileInModelRun f in files)
            {
                // The run filter alone is too wide, so each data set is checked again: in that
                // example, a data set at 13:00 is dropped.
                foreach (HDFDataSet ds in f.HDFFile.HDFDataSets.Where(ds => ds.DataSetInstant >= StartInstant && ds.DataSetInstant <= FinalInstant))
                {
                    list.Add(ds);
                }
            }

            return list.OrderBy(ds => ds.DataSetInstant).ToList();
        }

        public IList<HDFDataSet> GetByModelDomainParameterAndTime(ModelDomain ModelDomain, Parameter Parameter,
            DateTime StartInstant, DateTime FinalInstant)
        {
            IList<HDFFileInModelRun> files = Scope.Session.CreateCriteria(typeof (HDFFileInModelRun)).CreateAlias("ModelRun", "mr")
                .Add(Restrictions.Eq("mr.ModelDomain", ModelDomain))
                .Add(Restrictions.Ge("mr.EndInstant", StartInstant))
                .Add(Restrictions.Le("mr.StartInstant", FinalInstant)).List<HDFFileInModelRun>();

            IList<HDFDataSet> list = new List<HDFDataSet>();

            foreach (HDFFileInModelRun f in files)
            {
                foreach (var ds in f.HDFFile.HDFDataSets.Where(ds => ds.Parameter.Name == Parameter.Name && ds.DataSetInstant >= StartInstant && ds.DataSetInstant <= FinalInstant))
                {
                    list.Add(ds);
                }
            }

            return list.OrderBy(ds => ds.DataSetInstant).ToList();
        }

        /// <summary>
        /// Returns the data set for the parameter nearest to Instant on one side: with Before true,
        /// the latest at or before it, otherwise the earliest at or after it; an exact match
        /// qualifies either way. With data sets at 06:00 and 12:00 and Instant 09:00, true gives
        /// 06:00 and false gives 12:00.
        /// </summary>
        public HDFDataSet GetHDFDataSet(ModelDomain ModelDomain, Parameter Parameter, DateTime Instant, bool Before)
        {
            // Unlike the time queries, runs are not restricted by their span here, so every run of
            // the domain is loaded and scanned.
            IList<HDFFileInModelRun> files = Scope.Session.CreateCriteria(typeof (HDFFileInModelRun)).CreateAlias("ModelRun", "mr")
               .Add(Restrictions.Eq("mr.ModelDomain", ModelDomain)).List<HDFFileInModelRun>();

            IList<HDFDataSet> list = new List<HDFDataSet>();

            if (Before)
            {
                foreach (HDFFileInModelRun f in files)
                {
                    foreach (var ds in f.HDFFile.HDFDataSets.Where(ds => ds.Parameter.Name == Parameter.Name && ds.DataSetInstant <= Instant))
                    {
                        list.Add(ds);
                    }
                }
                // LastOrDefault after the ascending sort picks the latest candidate; with no
                // candidate the result is null.
                return list.OrderBy(ds => ds.DataSetInstant).LastOrDefault();
            }

            foreach (HDFFileInModelRun f in files)
            {
                foreach (var ds in f.HDFFile.HDFDataSets.Where(ds => ds.Parameter.Name == Parameter.Name && ds.DataSetInstant >= Instant))
                {
                    list.Add(ds);
                }
            }
            return list.OrderBy(ds => ds.DataSetInstant).FirstOrDefault();
        }
    }
}

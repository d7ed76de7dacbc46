/*
 * Serves HDF data set records over HTTP GET, each action opening an OperationalDAL on the
 * controller's session scope. The list and parameter actions build on the DAL's query of all data
 * sets. The model-domain actions first look the domain up by id and then filter what
 * GetByModelDomain returns. The time window action applies that domain and parameter filter to
 * find the earliest and latest data set instants.
 */
using System;
using CalviNor.Server.Controllers;
using PT.FrameworkIntegration.DAL;
using CalviNor.Shared.DAL;
using CalviNor.Shared.Domain;
using MOHID.Operational.DAL;
using MOHID.Operational.Domain;
using System.Linq;
using System.Web.Http;

namespace CalviNor.Plugins.Server.RestAPI.Operational.Controllers
{
    public class HDFDataSetController : BaseApiController
    {
        public HDFDataSetController() : base() { }

        public HDFDataSetController(ISessionScope scope) : base(scope)
        {
        }

        // GET /HDFDataSet/list
        [HttpGet]
        [ActionName("list")]
        public IQueryable<HDFDataSet> Get()
        {
            IOperationalDAL operationalDAL = new OperationalDAL(this.scope);
            return operationalDAL.HDFDataset.GetAllQueryable();
        }

        // GET /HDFDataSet/getbyparameter
        [ActionName("GetByParameter")]
        [HttpGet]
        public IQueryable<HDFDataSet> GetByParameter(int parameterId)
        {
            IOperationalDAL operationalDAL = new OperationalDAL(this.scope);
            // The parameter filter is added to the query and runs only when the result is
            // enumerated.
            return operationalDAL.HDFDataset.GetAllQueryable().Where(ds => ds.Parameter.ID == parameterId);
        }

        // GET /HDFDataSet/getbymodeldomain
        [HttpGet]
        [ActionName("GetByModelDomain")]
        public IQueryable<HDFDataSet> GetByModelDomain(long modelDomainId)
        {
            IOperationalDAL operationalDAL = new OperationalDAL(this.scope);
            ModelDomain modelDomain = operationalDAL.ModelDomain.GetByID(modelDomainId);

            return operationalDAL.HDFDataset.GetByModelDomain(modelDomain).AsQueryable();
        }


        // GET /HDFDataSet/getbymodeldomainandparameter
        [ActionName("GetByModelDomainAndParameter")]
        [HttpGet]
        public IQueryable<HDFDataSet> GetByModelDomainAndParameter(long modelDomainId, int parameterId)
        {
            IOperationalDAL operationalDAL = new OperationalDAL(this.scope);
            ModelDomain modelDomain = operationalDAL.ModelDomain.GetByID(modelDomainId);

            // Filtering happens on the sequence GetByModelDomain returns; AsQueryable only adapts
            // it to the action's return type.
            return operationalDAL.HDFDataset.GetByModelDomain(modelDomain).Where(ds => ds.Parameter.ID == parameterId).AsQueryable();
        }

        //GetTimeWindowByDomainAndParameter
        [HttpGet]
        [ActionName("GetTimeWindowByDomainAndParameter")]
        public DateTime[] TimeWindowByDomainAndParameter(long modelDomainId, int parameterId)
        {
            // Both entries stay DateTime.MinValue when the domain has no data set for the
            // parameter.
            DateTime[] instants = new DateTime[2];
            IOperationalDAL operationalDAL = new OperationalDAL(this.scope);
            ModelDomain modelDomain = operationalDAL.ModelDomain.GetByID(modelDomainId);
            HDFDataSet start = operationalDAL.HDFDataset.GetByModelDomain(modelDomain).Where(x => x.Parameter.ID == parameterId).OrderBy(x => x.DataSetInstant).FirstOrDefault();

            if (start != null)
            {
                // The same ascending query is run again, and its last element carries the latest
                // instant; for data sets at 01:00, 02:00 and 03:00 the result is [01:00, 03:00].
                HDFDataSet end = operationalDAL.HDFDataset.GetByModelDomain(modelDomain).Where(x => x.Parameter.ID == parameterId).OrderBy(x => x.DataSetInstant).LastOrDefault();
                instants[0] = start.DataSetInstant;
                instants[1] = end.DataSetInstant;
            }

            return instants;
        }
    }
}

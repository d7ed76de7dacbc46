/*
 * Lists simulations, reads a simulation's start and end from its model data file, and starts a new
 * boom simulation on POST. The time window comes from the module named Model, whose data file
 * EnterData reads for its START and END keywords. The POST action runs
 * ModelHandler.RunNewBoomSimulation and turns its "STATUS : payload" text into either a Created
 * reply carrying a list URL or a BadRequest carrying the message.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Threading;
using System.Web.Http;

using CalviNor.Server.Controllers;
using CalviNor.Shared.Domain;
using PT.FrameworkIntegration.DAL;
using MOHID.Studio.DAL;
using MOHID.Studio.Domain;
using MOHID.Studio.Business;

using MOHID.Operational.DAL;
using MOHID.Operational.Business;
using MOHID.Operational.Business.Views;
using CalviNor.Utils;

namespace CalviNor.Plugins.Server.RestAPI.Operational.Controllers
{
    public class SimulationController : BaseApiController
    {
        public SimulationController() : base() { }

        public SimulationController(ISessionScope scope) : base(scope)
        {
        }

        // GET /Simulation/list
        [HttpGet]
        [ActionName("list")]
        public IQueryable<Simulation> Get()
        {
            IStudioDAL studioDAL = new StudioDAL(this.scope);
            return studioDAL.Simulation.GetAllQueryable();
        }

        // GET /Simulation/GetSimulationTimeWindow/
        [HttpGet]
        [ActionName("getsimulationtimewindow")]
        public DateTime[] GetSimulationTimeWindow(int simulationId)
        {
            DateTime[] instants = new DateTime[2];
            IStudioDAL studioDAL = new StudioDAL(this.scope);

            Simulation simulation = studioDAL.Simulation.GetByID(simulationId);
            // Single throws unless exactly one module is named Model.
            ModuleInSimulation model = simulation.Modules.Single(x => x.ModuleName == "Model");

            using (EnterData ed = new EnterData(model.DataFileName, FileAccess.Read, true))
            {
                ed.GetData("START", ref instants[0]);
                ed.GetData("END", ref instants[1]);
            }

            return instants;
        }


        // POST api/Simulation/post
        [HttpPost]
        [ActionName("post")]
        public HttpResponseMessage Post([FromBody]BoomSimulationConfig boomConfig)
        {
            try
            {
                IProgress<Tuple<int, string>> progress = new Progress<Tuple<int, string>>();
                progress.Report(new Tuple<int, string>(0, "Starting boom simulation in Action Server"));
                CancellationTokenSource source = new CancellationTokenSource();

                string result = ModelHandler.RunNewBoomSimulation(boomConfig, progress, source.Token);

                // The status is the text before the colon minus one more character, so a space is
                // expected there: "SUCCESS : 42" gives "SUCCESS". With no colon the length is
                // negative, Substring throws, and the catch answers BadRequest.
                string resultStatus = result.Substring(0, result.IndexOf(":") - 1);
                if (resultStatus == "SUCCESS")
                {
                    // this url can be opened by an http client to access the service created
                    string redirect = "/Simulation/list?$filter=ID eq " + result.Substring(result.IndexOf(":") + 1).Trim();
                    return this.Request.CreateResponse<string>(HttpStatusCode.Created, redirect);
                }
                else
                {
                    return this.Request.CreateResponse<string>(HttpStatusCode.BadRequest, result.Substring(result.IndexOf(":") + 1));
                }
            }
            catch (Exception ex)
            {
                // Any exception from the run or from parsing its result becomes a 400 reply
                // carrying the exception message.
                return this.Request.CreateResponse<string>(HttpStatusCode.BadRequest, ex.Message);
            }
        }
    }
}

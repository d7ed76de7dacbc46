/*
 * Checks that an operational job for a local domain whose project ID matches no project stores one
 * run, with the preparation error as its message. The domain is saved first and then passed to the
 * job through its JobDataMap together with a progress status. The stored run is read back in a new
 * session, and the exact string comparison fails if the message was written more than once.
 */
using CalviNor.Utils.Progress;
using MOHID.Operational.Business;
using MOHID.Operational.DAL;
using MOHID.Operational.Domain;
using PT.FrameworkIntegration.DAL;
using Quartz;
using Tests.Common;
using Xunit;

namespace Operational.Tests
{
    [Collection("Operational database")]
    public class ModelRunErrorTests
    {
        [Fact]
        public void DomainWithoutItsProjectStoresTheRunWithThePreparationErrorOnce()
        {
            // The test relies on no saved project having ID 999.
            var domain = new ModelDomain("domain without project", ModelDomain.ModelTypes.MohidWater) { IsLocalDomain = true, LocalProjectID = 999 };
            using (var scope = BDManagerBaseClass.Instance.NewISessionScope())
                scope.Save(domain);
            IJobDetail job = JobBuilder.Create<OperationalModelJob>().Build();
            job.JobDataMap["ModelDomain"] = domain;
            job.JobDataMap["ProgressStatus"] = new ProgressStatus(domain.Name);

            new OperationalModelJob().Execute(new JobContext { JobDetail = job });

            // ModelRuns[0] is the run that the job stored for this domain.
            using (var scope = BDManagerBaseClass.Instance.NewISessionScope(false))
                Assert.Equal("\n ERROR: MOHID project not found.", new OperationalDAL(scope).ModelDomain.GetByID(domain.ID).ModelRuns[0].DataPreparationError);
        }
    }
}

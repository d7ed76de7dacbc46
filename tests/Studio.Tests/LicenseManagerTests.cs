/*
 * Checks the restricted mode of the license manager when no license server answers. It points the
 * manager at a fresh license file and an unreachable server, then registers a serial number. It
 * asserts that the registration is refused and that the restricted limits apply. The license file
 * is removed afterwards.
 */
using System;
using System.IO;
using CalviNor.LicenseManager;
using Xunit;

namespace Studio.Tests
{
    public class LicenseManagerTests
    {
        [Fact]
        public void SerialNumberTheServerDoesNotValidate_KeepsUsageRestricted()
        {
            // A unique file name per run, so no earlier license is found.
            string file = Path.Combine(Path.GetTempPath(), "StudioTests_" + Guid.NewGuid().ToString("N") + ".lic");
            LicenseManager.LicenseFile = file;
            LicenseManager.LicenseServer = "http://localhost:1/";  // no server answers there
            var manager = LicenseManager.Instance;
            try
            {
                Assert.Equal(LicenseStatuses.NoLicense, manager.CheckLicense());
                // The serial number is stored trimmed, and without a server the registration is
                // refused.
                Assert.Equal(LicenseStatuses.Refused, manager.Register(" SN-0001 "));
                Assert.Equal("SN-0001", manager.LicenseSerialNumber);
                Assert.True(manager.UsageIsRestricted);

                // An empty message means the value is allowed. The grid-point limit itself is
                // allowed, and one point more is not.
                Assert.Equal("", manager.CheckNumberOfGridPoints(LicenseManager.MaxGridPointsRestricted));
                Assert.NotEqual("", manager.CheckNumberOfGridPoints(LicenseManager.MaxGridPointsRestricted + 1));
                // For nested projects the limit itself is already refused, so only one fewer is
                // allowed.
                Assert.Equal("", manager.CheckNumberOfNestedProjects(LicenseManager.MaxNestedProjectsRestricted - 1));
                Assert.NotEqual("", manager.CheckNumberOfNestedProjects(LicenseManager.MaxNestedProjectsRestricted));
                // Without a server, no newer version is reported.
                Assert.Equal("", manager.GetLatestAvailableVersion());
            }
            finally
            {
                File.Delete(file);
            }
        }
    }
}

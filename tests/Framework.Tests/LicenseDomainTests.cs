/*
 * Unit tests of the license domain objects without a database: when an emission is valid for an
 * application, and how a machine links its emissions and picks the current one.
 */
using System;
using CalviNor.LicenseGenerator.Domain;
using Xunit;

namespace Framework.Tests
{
    public class LicenseDomainTests
    {
        [Fact]
        public void EmissionIsValidOnlyForItsProductBeforeExpiry()
        {
            var emission = new LicenseEmission { Product = "Studio", ExpirationDate = DateTime.UtcNow.AddDays(1) };
            Assert.True(emission.IsValidForApplication("Studio"));
            // The product match is case-sensitive, and a past or missing expiry date fails.
            Assert.False(emission.IsValidForApplication("studio"));
            emission.ExpirationDate = DateTime.UtcNow.AddMinutes(-1);
            Assert.False(emission.IsValidForApplication("Studio"));
            emission.ExpirationDate = null;
            Assert.False(emission.IsValidForApplication("Studio"));
        }

        [Fact]
        public void AddLicenseEmissionSetsBothSidesAndCurrentIsTheLatestEmitted()
        {
            var machine = new Machine();
            var older = new LicenseEmission { EmissionDate = new DateTime(2020, 1, 1) };
            var newer = new LicenseEmission { EmissionDate = new DateTime(2021, 1, 1) };
            var pending = new LicenseEmission();
            machine.AddLicenseEmission(newer);
            // Added newest first, then older, then undated: current is the latest EmissionDate
            // whatever the order, an undated emission is never chosen, and a machine with only an
            // undated one has none.
            machine.AddLicenseEmission(older);
            machine.AddLicenseEmission(pending);
            Assert.Same(machine, pending.Machine);
            Assert.Same(newer, machine.CurrentLicenseEmission);
            var unsent = new Machine();
            unsent.AddLicenseEmission(new LicenseEmission());
            Assert.Null(unsent.CurrentLicenseEmission);
        }
    }
}

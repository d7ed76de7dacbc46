/*
 * Holds one oil release (time, position, volume, density, oil type, API value and initial mass)
 * together with its list of OilSpillParticle records.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace CalviNor.CoastalRisk.Domain
{
    public class OilSpill
    {
        public string Name { get; set; }

        public virtual DateTime DateTime { get; set; }

        public virtual double Latitude { get; set; }

        public virtual double Longitude { get; set; }

        public virtual double Volume { get; set; }

        public virtual double Density { get; set; }

        public virtual string OilType { get; set; }

        public virtual double Api { get; set; }

        public virtual double InitialMass { get; set; }

        public virtual IList<OilSpillParticle> Particles { get; set; }

        public OilSpill()
        {
            // Starting with an empty list rather than null lets callers add particles right after
            // construction without a null check.
            Particles = new List<OilSpillParticle>();
        }
    }
}

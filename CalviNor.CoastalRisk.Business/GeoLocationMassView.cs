/*
 * Bundles a timestamp, a GeoLocation and a double mass value into one mutable record whose
 * properties just read and write their backing fields.
 */
using System;
using CalviNor.CoastalRisk.Domain;

namespace CalviNor.CoastalRisk.Business
{
    public class GeoLocationMassView
    {
        private DateTime dateTime;
        public DateTime DateTime
        {
            get { return dateTime; }
            set { dateTime = value; }
        }

        private GeoLocation geoLocation;
        public GeoLocation GeoLocation
        {
            get { return geoLocation; }
            set { geoLocation = value; }
        }

        private double massValue;
        public double MassValue
        {
            get { return massValue; }
            set { massValue = value; }
        }

        /// <summary>
        /// Assigns through the public setters, not the fields directly; nothing is checked, so a
        /// null GeoLocation or a NaN mass is stored as given.
        /// </summary>
        public GeoLocationMassView(DateTime dateTime,
            GeoLocation geoLocation,
            double massValue)
        {
            this.DateTime = dateTime;
            this.GeoLocation = geoLocation;
            this.MassValue = massValue;
        }

    }
}

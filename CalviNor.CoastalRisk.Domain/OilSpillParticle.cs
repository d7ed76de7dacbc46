/*
 * Represents one particle record of an oil spill, built either through property setters or from
 * text fields by the string constructor. Its coordinates are also exposed as a NetTopologySuite
 * point, and it can carry an associated GeoLocation.
 */
using CalviNor.Utils;
using GeoAPI.Geometries;
using NetTopologySuite.Geometries;

namespace CalviNor.CoastalRisk.Domain
{
    public class OilSpillParticle
    {
        public virtual int ID { get; set; }

        public System.DateTime DateTime { get; set; }

        public virtual double Latitude { get; set; }

        public virtual double Longitude { get; set; }

        public virtual double Depth { get; set; }

        public virtual IPoint GeoPosition
        {
            get
            {
                // A new Point is built on each read, with X = Longitude, Y = Latitude and Z =
                // Depth, so later changes to those properties show up at once.
                return new Point(Longitude, Latitude, Depth);
            }
        }

        public virtual int Status { get; set; }

        public virtual int Mass { get; set; }

        public virtual double Visc { get; set; }

        public virtual double Dens { get; set; }

        public virtual double Err { get; set; }

        public virtual GeoLocation GeoLocationAssociated { get; set; }

        public OilSpillParticle() {}
    
        public OilSpillParticle(string id, System.DateTime date, string hours, string latitude, string longitude, string depth, string status, string mass, string visc, string dens, string err)
        {
            // System.Convert.ToInt32 returns 0 for a null string and throws FormatException for
            // text that is not a whole number; the same holds for status and mass below.
            ID = System.Convert.ToInt32(id);
            // The hours text is an offset added to the given base date, e.g. a base of 00:00 with
            // hours converting to 1.5 gives 01:30 on the same day.
            DateTime = date.AddHours(EnterData.ConvertToDouble(hours));
            Latitude = EnterData.ConvertToDouble(latitude);
            Longitude = EnterData.ConvertToDouble(longitude);
            Depth = EnterData.ConvertToDouble(depth);
            Status = System.Convert.ToInt32(status);
            // Mass is stored as an int, so text such as "12.5" makes Convert.ToInt32 throw instead
            // of rounding.
            Mass = System.Convert.ToInt32(mass);
            Visc = EnterData.ConvertToDouble(visc);
            Dens = EnterData.ConvertToDouble(dens);
            Err = EnterData.ConvertToDouble(err);
        }
    }
}

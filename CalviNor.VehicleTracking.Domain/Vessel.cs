/*
 * Vessel subtype of Vehicle, mapped as a joined subclass whose table shares the ID key, adding
 * vessel particulars and type data. Its default constructor creates the position and voyage lists
 * that the base methods add to and stamps both dates, and the other constructors chain to it.
 * Static helpers convert between VesselTypes, their member names, display text and numeric ship
 * type codes.
 */
using System;
using System.Collections.Generic;
using NHibernate.Mapping.Attributes;

namespace CalviNor.VehicleTracking.Domain
{
    /// <summary>
    /// Base de dados de Embarcações
    /// </summary>
    [JoinedSubclass(ExtendsType = typeof (Vehicle), DynamicUpdate = true), Key(Column = "ID")]
    public class Vessel : Vehicle
    {
        public enum HullTypes
        {
            Single,
            Double,
            DoubleBottom,
            Other,
            Unknown
        };

        /// <summary>
        /// Members carry explicit values, and NHibernate stores enum properties by their underlying
        /// number by default, so changing a value changes what existing rows read back as.
        /// </summary>
        public enum VesselTypes
        {
            Unknown = 0,
            SafeWater = 10,
            LawEnforce = 20,
            Tug = 30,
            HighSpeed = 40,
            Passenger = 60,
            Cargo = 70,
            Tanker = 80,
            Fishing = 90,
            Other = 91,
            ReferencePoint = 100,
            NotDefined = 999
        }

        [Property]
        public virtual VesselTypes VesselType { get; set; }

        [Property]
        public virtual int Year { get; set; }

        [Property]
        public virtual string Flag { get; set; }

        [Property]
        public virtual string IMO { get; set; }

        /// <summary>
        /// Has no mapping attribute of its own; it reads and writes UniqueIdentification, which is
        /// what gets stored and what ToString returns.
        /// </summary>
        public virtual string MMSI
        {
            get { return UniqueIdentification; }
            set { UniqueIdentification = value; }
        }

        [Property]
        public virtual double Length { get; set; }

        [Property]
        public virtual double Breadth { get; set; }

        [Property]
        public virtual double DeadWeight { get; set; }

        [Property]
        public virtual bool DeadWeightEstimated { get; set; }

        [Property]
        public virtual HullTypes HullType { get; set; }

        [Property]
        public virtual System.DateTime NextVesselPropertiesUpdateDateTime { get; set; }

        /// <summary>
        /// Whether the vessel takes part in the risk calculation (VehicleDAL.GetAllVesselsForRiskCalculation).
        /// </summary>
        [Property]
        public virtual bool UseVessel { get; set; }

        #region Métodos

        /// <summary>
        /// Matches exact, case-sensitive member names, not the spaced text from GetTypeDescription:
        /// "Cargo" gives Cargo, but "Safe Water", "cargo" or null give NotDefined, as does
        /// "NotDefined" itself through the default branch.
        /// </summary>
        public static VesselTypes GetVesselTypeByTypeName(string typeName)
        {
            switch (typeName)
            {
                case "Unknown":
                    return VesselTypes.Unknown;
                case "SafeWater":
                    return VesselTypes.SafeWater;
                case "LawEnforce":
                    return VesselTypes.LawEnforce;
                case "Tug":
                    return VesselTypes.Tug;
                case "HighSpeed":
                    return VesselTypes.HighSpeed;
                case "Passenger":
                    return VesselTypes.Passenger;
                case "Cargo":
                    return VesselTypes.Cargo;
                case "Tanker":
                    return VesselTypes.Tanker;
                case "Fishing":
                    return VesselTypes.Fishing;
                case "Other":
                    return VesselTypes.Other;
                case "ReferencePoint":
                    return VesselTypes.ReferencePoint;
                default:
                    return VesselTypes.NotDefined;
            }
        }

        /// <summary>
        /// Any value without a case, such as a cast number like 50, gives "Not Defined", as
        /// NotDefined does.
        /// </summary>
        public static string GetTypeDescription(VesselTypes type)
        {
            switch (type)
            {
                case VesselTypes.Unknown:
                    return "Unknown";
                case VesselTypes.SafeWater:
                    return "Safe Water";
                case VesselTypes.LawEnforce:
                    return "Law Enforce";
                case VesselTypes.Tug:
                    return "Tug";
                case VesselTypes.HighSpeed:
                    return "High Speed";
                case VesselTypes.Passenger:
                    return "Passenger";
                case VesselTypes.Cargo:
                    return "Cargo";
                case VesselTypes.Tanker:
                    return "Tanker";
                case VesselTypes.Fishing:
                    return "Fishing";
                case VesselTypes.Other:
                    return "Other";
                case VesselTypes.ReferencePoint:
                    return "Reference Point";
                default:
                    return "Not Defined";
            }
        }

        /// <summary>
        /// Enum.GetValues yields each of the twelve members once, so Add never meets a duplicate
        /// key and the dictionary gets twelve entries.
        /// </summary>
        public static Dictionary<VesselTypes, string> GetAllTypesValues()
        {
            var lista = new Dictionary<VesselTypes, string>();
            var values = Enum.GetValues(typeof (VesselTypes));

            foreach (VesselTypes val in values)
            {
                lista.Add(val, GetTypeDescription(val));
            }

            return lista;
        }

        #endregion

        #region Construtores

        /// <summary>
        /// Creates both lists because Vehicle does not, so AddNewPosition and AddNewVoyage work on
        /// a new vessel; the two DateTime.Now reads may differ by a few ticks.
        /// </summary>
        public Vessel()
        {
            VehiclePositions = new List<VehiclePosition>();
            VehicleVoyages = new List<VehicleVoyage>();
            DateCreated = DateTime.Now;
            DateUpdated = DateTime.Now;
        }

        /// <summary>
        /// Hull type starts as Unknown; the three-argument overload below differs only in setting
        /// VesselType to NotDefined.
        /// </summary>
        public Vessel(string name, string flag, string mmsi, VesselTypes type)
            : this()
        {
            Name = name;
            Flag = flag;
            UniqueIdentification = mmsi;
            VesselType = type;
            HullType = HullTypes.Unknown;
        }

        public Vessel(string name, string flag, string mmsi)
            : this()
        {
            Name = name;
            Flag = flag;
            UniqueIdentification = mmsi;
            VesselType = VesselTypes.NotDefined;
            HullType = HullTypes.Unknown;
        }

        #endregion

        public override string ToString()
        {
            return UniqueIdentification;
        }

        /// <summary>
        /// Static function: Gets the vessel type from AIS ship type data.
        /// </summary>
        /// <param name="type">The type.</param>
        public static VesselTypes GetTypeFromAIVDMProtocol(string type)
        {
            // Stays Unknown unless a case below matches; a null string converts to 0, and text
            // that is not an integer or does not fit in Int32 throws inside the try and is
            // swallowed, also giving Unknown.
            var oReturn = VesselTypes.Unknown;

            try
            {
                var typeId = Convert.ToInt32(type);

                // The exact codes 30, 55 and 52 are tested before the ranges 40–49, 60–69, 70–79
                // and 80–89. The enum's own values are not these codes: code 30 gives Fishing,
                // whose value is 90. "75" gives Cargo and "91" gives Unknown, and no input yields
                // SafeWater, Other, ReferencePoint or NotDefined.
                if (typeId == 30)
                    oReturn = VesselTypes.Fishing;
                else if (typeId == 55)
                    oReturn = VesselTypes.LawEnforce;
                else if (typeId == 52)
                    oReturn = VesselTypes.Tug;
                else if (typeId >= 40 && typeId <= 49)
                    oReturn = VesselTypes.HighSpeed;
                else if (typeId >= 60 && typeId <= 69)
                    oReturn = VesselTypes.Passenger;
                else if (typeId >= 70 && typeId <= 79)
                    oReturn = VesselTypes.Cargo;
                else if (typeId >= 80 && typeId <= 89)
                    oReturn = VesselTypes.Tanker;
            }
            catch (Exception)
            {
            }

            return oReturn;
        }
    }
}

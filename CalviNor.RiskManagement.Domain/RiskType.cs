/*
 * Defines a risk category stored once per RiskTypes value. Each category owns its risk levels and
 * areas at risk through inverse bags, and its Add methods set the child's back-reference. Static
 * helpers turn enum values into display text.
 */
using System;
using NHibernate.Mapping.Attributes;
using System.Collections.Generic;

namespace CalviNor.RiskManagement.Domain
{
    [ClassAttribute(DynamicUpdate = true)]
    public class RiskType
    {

        #region Static

        /// <summary>
        /// Values are numbered explicitly, and TypeOfRisk persists them, so changing a number
        /// changes what stored rows mean. WaterQuality is 4 and VesselTrafficRisk is 5 despite the
        /// declaration order.
        /// </summary>
        public enum RiskTypes
        {
            FloodRisk = 0,
            ForestFireRisk = 1,
            FutureRisk = 2,
            MeteorologicalRisk = 3,
            VesselTrafficRisk = 5,
            WaterQuality = 4,
            Other = 6
        }

        /// <summary>
        /// The default branch covers values outside the enum: (RiskTypes)7 gives "Risk not
        /// defined".
        /// </summary>
        public static string GetTypeDescription(RiskTypes type)
        {
            switch (type)
            {
                case RiskTypes.FloodRisk: return "Flood Risk";
                case RiskTypes.ForestFireRisk: return "Forest Fire Risk";
                case RiskTypes.FutureRisk: return "Risk to be defined";
                case RiskTypes.MeteorologicalRisk: return "Meteorological Risk";
                case RiskTypes.VesselTrafficRisk: return "Vessel Traffic Risk";
                case RiskTypes.WaterQuality: return "Water Quality Risk";
                case RiskTypes.Other: return "Other Risk";
                default: return "Risk not defined";
            }
        }

        /// <summary>
        /// Builds a new dictionary on each call with one entry per enum member, seven in all. The
        /// values are distinct, so Add never meets a duplicate key.
        /// </summary>
        public static Dictionary<RiskTypes, String> GetAllTypesValues()
        {
            Dictionary<RiskTypes, String> result = new Dictionary<RiskTypes, string>();

            // Enum.GetValues returns members sorted by numeric value, so WaterQuality (4) is read
            // before VesselTrafficRisk (5).
            Array vals = Enum.GetValues(typeof(RiskTypes));

            foreach (RiskTypes value in vals)
            {
                result.Add(value, GetTypeDescription(value));
            }

            return result;
        }

        #endregion

        private long id;

        [IdAttribute(Name = "ID")]
        [GeneratorAttribute(1, Class = "native")]
        public virtual long ID
        {
            get { return id; }
            set { id = value; }
        }

        private string description;
        [PropertyAttribute]
        public virtual string Description
        {
            get { return description; }
            set { description = value; }
        }

        private RiskTypes typeOfRisk;

        /// <summary>
        /// Unique, so at most one RiskType row exists per enum value.
        /// </summary>
        [PropertyAttribute(Column="TypeOfRisk",Unique=true)]
        public virtual RiskTypes TypeOfRisk
        {
            get { return typeOfRisk; }
            set { typeOfRisk = value; }
        }

        #region Risk Levels


        /// <summary>
        /// Inverse bag; the link is written from RiskLevel.RiskType, which AddNewStateLevel sets.
        /// </summary>
        [OneToManyAttribute(2, ClassType = typeof(RiskLevel))]
        [BagAttribute(Inverse = true, Cascade = "all-delete-orphan")]
        [KeyAttribute(1, Column = "RISKTYPELIST_ID")]
        public virtual IList<RiskLevel> RiskLevels { get; set; }

        #endregion


        #region  Areas At risk

        /// <summary>
        /// Inverse bag with all-delete-orphan, so removing an area from this list deletes it.
        /// AddNewAreaAtRisk sets the area's RiskType.
        /// </summary>
        [OneToManyAttribute(2, ClassType = typeof(AreaAtRisk))]
        [KeyAttribute(1, Column = "AREAATRISK_ID")]
        [BagAttribute(Inverse = true, Cascade = "all-delete-orphan")]
        public virtual IList<AreaAtRisk> AreasAtRisk { get; set; }


        #endregion



        /// <summary>
        /// Creates both lists so the Add methods work on a new instance; TypeOfRisk starts as
        /// FloodRisk, value 0.
        /// </summary>
        public RiskType()
        {
            RiskLevels = new List<RiskLevel>();
            AreasAtRisk = new List<AreaAtRisk>();
        }

        public RiskType(string description):this()
        {
            Description = description;

        }

        /// <summary>
        /// No duplicate check: adding the same level twice puts it in the list twice.
        /// </summary>
        public virtual void AddNewStateLevel(RiskLevel NewValue)
        {
            this.RiskLevels.Add(NewValue);
            NewValue.RiskType = this;
        }

        public virtual void AddNewAreaAtRisk(AreaAtRisk NewValue)
        {
            this.AreasAtRisk.Add(NewValue);
            NewValue.RiskType = this;
        }

        /// <summary>
        /// Returns the enum member name, such as "FloodRisk", not the GetTypeDescription text.
        /// </summary>
        public override string ToString()
        {
            return TypeOfRisk.ToString();
        }
    }
}

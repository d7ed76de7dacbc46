/*
 * Holds one visit to a monitoring station as an NHibernate-mapped entity: the visit date, an
 * optional field campaign, a required station, weather observations, two boolean flags, notes and
 * attached files. Every constructor chains to the parameterless one, so a new instance never has a
 * null file list. Each observation enum has a static describer that maps a value to a localized
 * resource string. Each describer also has a companion that walks Enum.GetValues to build a
 * value-to-text dictionary. Files are attached through AddFile, which sets the back-reference that
 * the inverse mapping depends on.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CalviNor.Shared.Domain;
using NHibernate.Mapping.Attributes;
using CalviNor.EnvironmentalMonitoring.Domain.Properties;

namespace CalviNor.EnvironmentalMonitoring.Domain
{
    /// <summary>
    /// DynamicUpdate makes NHibernate write only the changed columns in each UPDATE rather than
    /// every mapped column.
    /// </summary>
    [Class(DynamicUpdate = true)]
    public class VisitedPoint
    {
        public VisitedPoint ()
        {
            // Creating the list here lets AddFile be called on a new, unsaved visit without a null
            // reference.
            VisitedPointFiles = new List<VisitedPointFile>();
        }

        public VisitedPoint (DateTime dateOfVisit) : this()
        {
            DateOfVisit = dateOfVisit;
        }

        public VisitedPoint (DateTime dateOfVisit, FieldCampaign fieldCampaign): this()
        {
            DateOfVisit = dateOfVisit;
            FieldCampaign = fieldCampaign;
        }

        /// <summary>
        /// Leaves FieldCampaign null, which the mapping allows because only the station is declared
        /// NotNull.
        /// </summary>
        public VisitedPoint (DateTime dateOfVisit, MonitoringStation monitoringStation): this()
        {
            DateOfVisit = dateOfVisit;
            MonitoringPoint = monitoringStation;
        }

        public VisitedPoint (DateTime dateOfVisit, FieldCampaign fieldCampaign, 
                             MonitoringStation monitoringStation): this()
        {
            DateOfVisit = dateOfVisit;
            FieldCampaign = fieldCampaign;
            MonitoringPoint = monitoringStation;
        }

        #region Properties
        
        private long id;

        /// <summary>
        /// With the native generator the database supplies the key, so ID stays at the long default
        /// of 0 until the entity is saved.
        /// </summary>
        [Id (Name = "ID")]
        [Generator (1, Class = "native")]
        public virtual long ID
        {
            get { return id; }
            set { id = value; }
        }

        [Property]
        public virtual DateTime DateOfVisit { get; set; }

        /// <summary>
        /// This reference is optional (there is no NotNull) and is stored in the
        /// VISITEDPOINTLIST_ID column.
        /// </summary>
        [ManyToOne(Column = "VISITEDPOINTLIST_ID", ClassType = typeof(FieldCampaign))]
        public virtual FieldCampaign FieldCampaign {
            get;
            set;
        }

        /// <summary>
        /// Because the bag is Inverse, NHibernate writes the foreign key from each file's own
        /// VisitedPoint reference, not from this list. all-delete-orphan deletes the files along
        /// with the visit, and also deletes a file dropped from this list at flush time.
        /// </summary>
        [Bag (Cascade = "all-delete-orphan",
            Inverse = true)]
        [Key (1, Column = "VISITEDPOINTFILELIST_ID")]
        [OneToMany (2, ClassType=typeof(VisitedPointFile))]
        public virtual IList<VisitedPointFile> VisitedPointFiles
        {
            get;
            set;
        }

        /// <summary>
        /// This reference is required and stored in MONITORINGSTATION_ID. The Proxy laziness loads
        /// the station only when a member other than its identifier is first accessed.
        /// </summary>
        [ManyToOne (NotNull = true, Column = "MONITORINGSTATION_ID", Lazy = Laziness.Proxy)]
        public virtual MonitoringStation MonitoringPoint { get; set; }

        [Property]
        public virtual SkyWeatherTypes SkyWeatherType { get; set; }


        [Property]
        public virtual WindTypes WindType { get; set; }

        [Property]
        public virtual WindDirectionTypes WindDirectionType { get; set; }

        [Property]
        public virtual WavesTypes WavesType { get; set; }

        [Property]
        public virtual RainTypes RainType { get; set; }

        [Property]
        public virtual bool Foam { get; set; }

        [Property]
        public virtual bool OilTraces { get; set; }

        /// <summary>
        /// The mapped length matches the 3999-character cut made in the setter, so a stored value
        /// always fits the column.
        /// </summary>
        [Property(Length = 3999)]
        public virtual string Notes
        {
            get {
                return notes;
            }
            set {
                // Values longer than 3999 characters are cut to their first 3999 characters; null
                // is stored unchanged rather than replaced with an empty string.
                if(value != null)
                    this.notes = value.Substring(0, Math.Min(value.Length, 3999));
                else
                    this.notes = value;
            }
        }

        /// <summary>
        /// NotDefined falls through to the default branch, as does any integer cast to the enum
        /// that has no case. The alias Cubierto equals OvercastSky, so it returns the overcast
        /// text.
        /// </summary>
        public static string GetSkyWeatherTypeDescription (SkyWeatherTypes type)
        {
            switch (type) {
                case SkyWeatherTypes.Sunny:
                    return Resources.StrSkySunny;
                case SkyWeatherTypes.PartlyCloudySky:
                    return Resources.StrSkyPartlyCloudy;
                case SkyWeatherTypes.CloudySky:
                    return Resources.StrSkyCloudy;
                case SkyWeatherTypes.OvercastSky:
                    return Resources.StrSkyOvercast;
                default:
                    return Resources.StrSkyNotDefine;
            }
        }


        /// <summary>
        /// Enum.GetValues also yields the alias Cubierto, which has the same value as OvercastSky.
        /// The indexer overwrites that key with identical text instead of throwing, which leaves
        /// five entries, Sunny through NotDefined.
        /// </summary>
        public static Dictionary<SkyWeatherTypes, string> GetSkyWeatherTypesValues ()
        {
            Dictionary<SkyWeatherTypes, string> values = new Dictionary<SkyWeatherTypes, string> ();

            foreach (SkyWeatherTypes type in Enum.GetValues (typeof (SkyWeatherTypes))) {
                values[type] = GetSkyWeatherTypeDescription (type);
            }

            return values;
        }

        /// <summary>
        /// Calma is an alias of None, so it gets the StrWindNone text. NotDefined reaches the
        /// default branch.
        /// </summary>
        public static string GetWindTypesTypeDescription (WindTypes type)
        {
            switch (type) {
                case WindTypes.None:
                    return Resources.StrWindNone;
                case WindTypes.Weak:
                    return Resources.StrWindWeak;
                case WindTypes.Moderate:
                    return Resources.StrWindModerate;
                case WindTypes.Strong:
                    return Resources.StrWindStrong;
                default:
                    return Resources.StrWindNotDefine;
            }
        }


        /// <summary>
        /// Through the indexer, the alias Calma collapses onto None, so the result has five
        /// entries.
        /// </summary>
        public static Dictionary<WindTypes, string> GetWindTypesTypesValues ()
        {
            Dictionary<WindTypes, string> values = new Dictionary<WindTypes, string> ();

            foreach (WindTypes type in Enum.GetValues (typeof (WindTypes))) {
                values[type] = GetWindTypesTypeDescription (type);
            }

            return values;
        }

        public static string GetWindDirectionTypeDescription (WindDirectionTypes type)
        {
            switch (type) {
                case WindDirectionTypes.N:
                    return Resources.StrWindDirectionN;
                case WindDirectionTypes.NE:
                    return Resources.StrWindDirectionNE;
                case WindDirectionTypes.E:
                    return Resources.StrWindDirectionE;
                case WindDirectionTypes.SE:
                    return Resources.StrWindDirectionSE;
                case WindDirectionTypes.S:
                    return Resources.StrWindDirectionS;
                case WindDirectionTypes.SW:
                    return Resources.StrWindDirectionSW;
                case WindDirectionTypes.W:
                    return Resources.StrWindDirectionW;
                case WindDirectionTypes.NW:
                    return Resources.StrWindDirectionNW;
                default:
                    return Resources.StrWindDirectionNotDefine;
            }
        }

        /// <summary>
        /// Unlike the other builders, this one uses Add. That works only because WindDirectionTypes
        /// has no aliases; adding one would make Add throw ArgumentException on the duplicate key.
        /// </summary>
        public static Dictionary<WindDirectionTypes, string> GetWindDirectionTypesValues ()
        {
            Dictionary<WindDirectionTypes, string> values = new Dictionary<WindDirectionTypes, string> ();

            foreach (WindDirectionTypes type in Enum.GetValues (typeof(WindDirectionTypes))) {
                values.Add (type, GetWindDirectionTypeDescription (type));
            }

            return values;
        }

        /// <summary>
        /// Low, and its alias Normal_Puch, both return StrWaveWeak.
        /// </summary>
        public static string GetWavesTypeDescription (WavesTypes type)
        {
            switch (type) {
                case WavesTypes.None:
                    return Resources.StrWaveNone;
                case WavesTypes.Low:
                    return Resources.StrWaveWeak;
                case WavesTypes.Moderate:
                    return Resources.StrWaveModerate;
                default:
                    return Resources.StrWaveNotDefine;
            }
        }


        /// <summary>
        /// Through the indexer, Normal_Puch merges with Low, which gives four entries: None, Low,
        /// Moderate and NotDefined.
        /// </summary>
        public static Dictionary<WavesTypes, string> GetWavesTypesValues ()
        {
            Dictionary<WavesTypes, string> values = new Dictionary<WavesTypes, string> ();

            foreach (WavesTypes type in Enum.GetValues (typeof(WavesTypes))) {
                values[type] = GetWavesTypeDescription (type);
            }

            return values;
        }

        public static string GetRainTypeDescription (RainTypes type)
        {
            switch (type) {
                case RainTypes.None:
                    return Resources.StrRainNone;
                case RainTypes.Weak:
                    return Resources.StrRainWeak;
                case RainTypes.Moderate:
                    return Resources.StrRainModerate;
                case RainTypes.Strong:
                    return Resources.StrRainStrong;
                case RainTypes.PossibleRecentPrecipitation:
                    return Resources.StrRainPossibleRecentRain;
                default:
                    return Resources.StrRainNotDefine;
            }
        }

        /// <summary>
        /// SinLluvia shares the value of None, so the dictionary holds six entries, None through
        /// NotDefined.
        /// </summary>
        public static Dictionary<RainTypes, string> GetRainTypesValues ()
        {
            Dictionary<RainTypes, string> values = new Dictionary<RainTypes, string> ();

            foreach (RainTypes type in Enum.GetValues (typeof (RainTypes))) {
                values[type] = GetRainTypeDescription (type);
            }

            return values;
        }


        /// <summary>
        /// Aliases share their target's underlying value, so a property set to Cubierto cannot be
        /// told apart from OvercastSky (3) afterwards.
        /// </summary>
        public enum SkyWeatherTypes
        {
            Sunny = 0,
            PartlyCloudySky,
            CloudySky,
            OvercastSky,
            NotDefined,
            Cubierto = OvercastSky
        }

        public enum WindTypes
        {
            None = 0,
            Weak,
            Moderate,
            Strong,
            NotDefined,
            Calma = None
        }

        public enum WindDirectionTypes
        {
            N = 0, NE, E, SE, S, SW, W, NW,
            NotDefined
        }

        public enum WavesTypes
        {
            None = 0,
            Low,
            Moderate,
            NotDefined,
            Normal_Puch = Low
        }

        /// <summary>
        /// Explicit values would be needed before reordering members, since inserting one before
        /// NotDefined shifts every later value by one.
        /// </summary>
        public enum RainTypes
        {
            None = 0,
            Weak,
            Moderate,
            Strong,
            PossibleRecentPrecipitation,
            NotDefined,
            SinLluvia = None
        }

        #endregion

        private string notes;

        /// <summary>
        /// Setting the file's VisitedPoint is what makes the link persist, because the inverse bag
        /// itself never writes the foreign key. Adding to the list alone would leave the file
        /// unlinked in the database.
        /// </summary>
        public virtual void AddFile (VisitedPointFile fileToAdd)
        {
            VisitedPointFiles.Add (fileToAdd);
            fileToAdd.VisitedPoint = this;
        }

        /// <summary>
        /// Only the list entry is removed, and the file's VisitedPoint reference is left as it is.
        /// Under all-delete-orphan, NHibernate deletes the removed file when the session flushes.
        /// </summary>
        public virtual void RemoveFile (VisitedPointFile fileToRemove)
        {
            VisitedPointFiles.Remove (fileToRemove);
        }
    }
}

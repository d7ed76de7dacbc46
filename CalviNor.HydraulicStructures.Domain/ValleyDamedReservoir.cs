/*
 * Reservoir subtype that keeps a table of rows, each pairing Volume, WaterLevel and SurfaceArea.
 * It converts between volume, level, depth, surface area and usable-volume percentage by linear
 * interpolation between the two rows that bracket the input. The three table lookups share the
 * cached segment index lastIdx, and the percentage methods call those lookups in turn. The table
 * needs at least two rows, ascending in both Volume and WaterLevel, and CalculateLevel switches
 * level results to ImposedLevel. NHibernate attributes map the class as a joined subclass of
 * Reservoir and cascade the rows. The inflow, ecological and flood series and flags are stored for
 * other code.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;

using CalviNor.Shared.Domain;
using NHibernate.Mapping.Attributes;

using CalviNor.Generic;

namespace  CalviNor.HydraulicStructures.Domain
{
	/// <summary>
	///Reservoir object represents a water body that receives natural inflows and from which water is extracted.
	/// </summary>
	[Key(Column = "ID")]
    [TypeConverter(typeof(CalviNor.Generic.ListExpandableConverter))]
   	[JoinedSubclass(ExtendsType = typeof(CalviNor.HydraulicStructures.Domain.Reservoir), DynamicUpdate = true)]
	public class ValleyDamedReservoir : Reservoir
	{
		private double fullstorgeLevel; //(NAP)
		private double maximumFloodLevel; //(NMC) in meters
		private double minimumExplorationLevel; // (NME) in meters
		private string monitoringStationID;
		/// <summary>
		/// Lookups treat rows 0 and Count−1 as the table's bounds and scan upward, so rows must
		/// stay ascending in both Volume and WaterLevel.
		/// </summary>
		private IList<LevelVolumeRelation> levelVolumeRelations;
		private bool isNaturalInflow;
		private TimeSeries naturalInflowSeries;
		private TimeSeriesInformation naturalInflowSeriesInfo;
		private double currentNaturalInflow;
		private double currentEcologicalFlow;
        private double currentFloodFlow;
        private TimeSeries floodFlow;
    	
		private bool isEcologicalFlow;
		private TimeSeries ecologicalFlowSeries;
		private TimeSeriesInformation ecologicalFlowSeriesInfo;

		private double imposedLevel;
		private bool calculateLevel;
        private bool isExternalReforce;

		/// <summary>
		/// Upper row of the segment found by the last lookup, shared by the volume-keyed and
		/// level-keyed methods. Both keys index the same rows, so a segment found by one stays
		/// valid for the other. Starting at 1 makes rows 0 and 1 the first bracket tried.
		/// </summary>
		private int lastIdx = 1;

		public ValleyDamedReservoir() : base()
		{
            // An empty list lets AddLevelVolumeRelations work at once, but interpolation needs at
            // least two rows.
            this.LevelVolumeRelations = new List<LevelVolumeRelation>();
			this.NaturalInflowSeriesInfo = new TimeSeriesInformation();
			this.EcologicalFlowSeriesInfo = new TimeSeriesInformation();
			this.EvaporationSeriesInfo = new TimeSeriesInformation();
            WriteTimeSeries = true;
		}


        #region Attributes
		/// <summary>
		/// The level of full storage (NAP) in meters
		/// </summary>
		[DescriptionAttribute("The level of full storage (NAP) in meters"),
		CategoryAttribute("Reservoir"),
		DisplayName("Full Storage Level"),
		Property()]
		public virtual double FullStorgeLevel
		{
			get { return fullstorgeLevel; }
			set { fullstorgeLevel = value; }
		}

		/// <summary>
		/// The maximum level during floods (NMC) in meters
		/// </summary>
		[DescriptionAttribute("The maximum level during floods (NMC) in meters"),
		CategoryAttribute("Reservoir"),
		DisplayName("Maximum Flood Level"),
		Property()]
		public virtual double MaximumFloodLevel
		{
			get { return maximumFloodLevel; }
			set { maximumFloodLevel = value; }
		}

		/// <summary>
		/// The minimum level of exploitation (NME) in meters
		/// </summary>
		[DescriptionAttribute("The minimum level of exploitation (NME) in meters"),
		CategoryAttribute("Reservoir"),
		DisplayName("Minimum Exploitation Level"),
		Property()]
		public virtual double MinimumExplorationLevel
		{
			get { return minimumExplorationLevel; }
			set { minimumExplorationLevel = value; }
		}

		[Property()]
		public virtual string MonitoringStationID
		{
			get { return monitoringStationID; }
			set { monitoringStationID = value; }
		}

		/// <summary>
		/// The list of Level Volume relations
		/// </summary>
		[Bag(Name="LevelVolumeRelations", Inverse = true, Cascade = "all-delete-orphan")]
		[OneToMany(2, ClassType = typeof(LevelVolumeRelation))]
		[Key(1, Column="VALLEY_DAMED_RESERVOIR_ID")]
		[Browsable(false)]
		public virtual IList<LevelVolumeRelation> LevelVolumeRelations
		{
			get { return levelVolumeRelations; }
			set { levelVolumeRelations = value; }
		}

		/// <summary>
		/// Creates one-to-many relations to LevelVolumeRelation
		/// </summary>
		public virtual void AddLevelVolumeRelations(LevelVolumeRelation value)
		{
			// Rows are appended without sorting, so callers must add them in ascending order.
			// Setting value.Reservoir matters because the bag is mapped Inverse: NHibernate does
			// not write the key from this list, so the row's own side has to point back here.
			LevelVolumeRelations.Add(value);
			value.Reservoir = this;
		}

		/// <summary>
		/// Removes one-to-many relations to LevelVolumeRelation
		/// </summary>
		public virtual void RemoveLevelVolumeRelations(LevelVolumeRelation value)
		{
			// Under the all-delete-orphan cascade, the removed row is deleted when the session
			// flushes; its Reservoir reference is left as it is.
			LevelVolumeRelations.Remove(value);
		}

		/// <summary>
		/// Flag defining if the the Natural Inflow is active for this Reservoir
		/// </summary>
		[Description("Flag defining if the the Natural Inflow is active for this Reservoir"),
		DisplayName("Natural Inflow Active ?")]
		public virtual bool NaturalInflowActive
		{
			get { return isNaturalInflow; }
			set { isNaturalInflow = value; }
		}

		[Browsable(false)]
		public virtual TimeSeries NaturalInflowSeries
		{
			get { return naturalInflowSeries; }
			set { naturalInflowSeries = value; }
		}

		public virtual TimeSeriesInformation NaturalInflowSeriesInfo
		{
			get { return naturalInflowSeriesInfo; }
			set { naturalInflowSeriesInfo = value; }
		}

		/// <summary>
		/// The inflow form the associated watershed
		/// </summary>
		[DisplayName("Current Natural in flow"),
		CategoryAttribute("Reservoir"),
		Description("The inflow form the associated watershed"),
		Browsable(false)]
		public virtual double CurrentNaturalInflow
		{
			get { return currentNaturalInflow; }
			set { currentNaturalInflow = value; }
		}

		[Browsable(false)]
		public virtual double CurrentEcologicalFlow
		{
			get { return currentEcologicalFlow; }
			set { currentEcologicalFlow = value; }
		}

		/// <summary>
		/// The current flood flow in meters^3/second
		/// </summary>
		[Browsable(false),
		DisplayName("Current flood flow"),
		Description("The current flood flow in meters^3/second"),
		CategoryAttribute("Reservoir")]
		public virtual double CurrentFloodFlow
		{
            get { return currentFloodFlow; }
            set { currentFloodFlow = value; }
		}

		/// <summary>
		/// the flood flow values released through the hydraulic structures
		/// </summary>
		[DisplayName("Flod Flow Values"),
		CategoryAttribute("Reservoir"),
		Description("the flood flow values released through the hydraulic structures"),
		Browsable(false)]
		public virtual TimeSeries FloodFlow
		{
            get { return floodFlow; }
            set { floodFlow = value; }
		}

		/// <summary>
		/// Flag defining if the the Ecological Inflow is active for this Reservoir
		/// </summary>
		[DisplayName("Ecological Flow Active ?"),
		Description("Flag defining if the the Ecological Inflow is active for this Reservoir")]
		public virtual bool EcologicalFlowActive
		{
			get { return isEcologicalFlow; }
			set { isEcologicalFlow = value; }
		}

		/// <summary>
		/// The ecological flow 
		/// </summary>
		[Browsable(false),
		DisplayName("Ecological Flow"),
		CategoryAttribute("Reservoir"),
		Description("The ecological flow ")]
		public virtual TimeSeries EcologicalFlowSeries
		{
			get { return ecologicalFlowSeries; }
			set { ecologicalFlowSeries = value; }
		}

		public virtual TimeSeriesInformation EcologicalFlowSeriesInfo
		{
			get { return ecologicalFlowSeriesInfo; }
			set { ecologicalFlowSeriesInfo = value; }
		}

		/// <summary>
		/// The imposed level inside the Reservoir in meters
		/// </summary>
		[CategoryAttribute("Reservoir"),
		Property(),
		DisplayName("Imposed Water Level"),
		Description("The imposed level inside the Reservoir in meters")]
		public virtual double ImposedLevel
		{
			get { return imposedLevel; }
			set { imposedLevel = value; }
		}

		/// <summary>
		/// Flag indicating if Reservoir has imposed level or calculated level
		/// </summary>
		[CategoryAttribute("Reservoir"),
		Property(),
		DisplayName("Calculate Water Level ?"),
		Description("Flag indicating if Reservoir has imposed level or calculated level")]
		public virtual bool CalculateLevel
		{
			// GetLevelFromVolume and MinimumLevel read this flag, while GetVolumeFromLevel and
			// GetSurfaceAreaFromVolume ignore it and always read the table.
			get { return calculateLevel; }
			set { calculateLevel = value; }
		}

		/// <summary>
		/// Flag indicating if Reservoir is an external reservoir to be reforced
		/// </summary>
		[DescriptionAttribute("Flag indicating if Reservoir is an external reservoir to be reforced"),
		CategoryAttribute("Reservoir"),
		DisplayName("External Reforce?"),
		Property()]
		public virtual bool IsExternalReforce
		{
			get { return isExternalReforce; }
			set { isExternalReforce = value; }
		}

		[Browsable(false)]
		public virtual double MinimumLevel
		{
			get
			{
				// Needs at least one row when CalculateLevel is true; when it is false this
				// returns 0 without reading the table.
				if (this.CalculateLevel)
					return this.LevelVolumeRelations[0].WaterLevel;
				return 0;
			}
		}

      #endregion
		/// <summary>
		/// Interpolates SurfaceArea over Volume. Unlike GetLevelFromVolume, it has no near-zero
		/// shortcut and ignores CalculateLevel, so a volume of 0 below the first row throws. Rows
		/// (1000, area 200) and (3000, area 400) give 300 for volume 2000.
		/// </summary>
		public override double GetSurfaceAreaFromVolume(double volume)
		{
            if (volume < LevelVolumeRelations[0].Volume)
            {
                throw new NotSupportedException("Volume below minimum volume");
            }

            if (volume > LevelVolumeRelations[LevelVolumeRelations.Count - 1].Volume)
            {
                throw new NotSupportedException("Volume above maximum volume");
            }

            // lastIdx is reused only while it is below Count and V[lastIdx−1] < volume ≤
            // V[lastIdx]. Otherwise the scan restarts at row 1 and stops at the first row whose
            // volume is not below the input. The range checks above make it stop by row Count−1.
            if (lastIdx >= LevelVolumeRelations.Count || volume <= LevelVolumeRelations[lastIdx - 1].Volume || volume > LevelVolumeRelations[lastIdx].Volume)
            {
                lastIdx = 1;

                while (volume > LevelVolumeRelations[lastIdx].Volume)
                    lastIdx++;
            }

            return LinearInterpolation(LevelVolumeRelations[lastIdx - 1].Volume,
                LevelVolumeRelations[lastIdx - 1].SurfaceArea,
                LevelVolumeRelations[lastIdx].Volume,
                LevelVolumeRelations[lastIdx].SurfaceArea,
                volume);
		}

		/// <summary>
		/// Gets the level wrt the current volume
		/// </summary>
		/// <param name="volume">the current volume</param>
		/// <returns>the level</returns>
		public override double GetLevelFromVolume(double volume)
		{
			// Checked before any row is read, so with CalculateLevel false this works even on an
			// empty table.
			if (CalculateLevel == false)
                return ImposedLevel;

            // Runs before the range checks, so a volume of 0 returns row 0's level even when row
            // 0's volume is above 0, where the check below would throw.
            if (Math.Abs(volume) < 1e-10)      // volume is rounded to zero, use minimum possible level
                return LevelVolumeRelations[0].WaterLevel;

            if (volume < LevelVolumeRelations[0].Volume)
            {
                throw new NotSupportedException("Volume below minimum volume");
            }

            if (volume > LevelVolumeRelations[LevelVolumeRelations.Count - 1].Volume)
            {
                throw new NotSupportedException("Volume above maximum volume");
            }

            // Take rows (Volume, WaterLevel) (0, 100), (1000, 105), (3000, 110), volume 2000 and
            // lastIdx 1. Since 2000 > 1000, the bracket fails, the scan stops at lastIdx 2, and
            // interpolation gives 105 + 1000·5/2000 = 107.5.
            if (lastIdx >= LevelVolumeRelations.Count || volume <= LevelVolumeRelations[lastIdx - 1].Volume || volume > LevelVolumeRelations[lastIdx].Volume)
            {
                lastIdx = 1;

                while (volume > LevelVolumeRelations[lastIdx].Volume)
                    lastIdx++;
            }

            return LinearInterpolation(LevelVolumeRelations[lastIdx - 1].Volume,
                LevelVolumeRelations[lastIdx - 1].WaterLevel,
                LevelVolumeRelations[lastIdx].Volume,
                LevelVolumeRelations[lastIdx].WaterLevel,
                volume);
		}

		/// <summary>
		/// Returns depth above row 0's level: volume 2000 with the rows above gives 7.5. With
		/// CalculateLevel false, it is ImposedLevel minus that level, and row 0 must still exist.
		/// </summary>
		public override double GetDepthFromVolume(double volume)
		{
			double level = GetLevelFromVolume(volume);
			return level - LevelVolumeRelations[0].WaterLevel;
		}

		/// <summary>
		/// Inverse of GetLevelFromVolume over the same rows and lastIdx, but with no CalculateLevel
		/// switch and no zero shortcut.
		/// </summary>
		public override double GetVolumeFromLevel(double waterLevel)
		{
            if (waterLevel < LevelVolumeRelations[0].WaterLevel)
            {
                throw new NotSupportedException("Level below minimum level");
            }

            if (waterLevel > LevelVolumeRelations[LevelVolumeRelations.Count - 1].WaterLevel)
            {
                throw new NotSupportedException("Level above maximum level");
            }

            // A level equal to a segment's lower row forces a rescan. Level 105 with lastIdx 2
            // rescans, stops at row 1 and returns that row's volume, 1000.
            if (lastIdx >= LevelVolumeRelations.Count || waterLevel <= LevelVolumeRelations[lastIdx - 1].WaterLevel || waterLevel > LevelVolumeRelations[lastIdx].WaterLevel)
            {
                lastIdx = 1;

                while (waterLevel > LevelVolumeRelations[lastIdx].WaterLevel)
                    lastIdx++;
            }

            return LinearInterpolation(LevelVolumeRelations[lastIdx - 1].WaterLevel,
                LevelVolumeRelations[lastIdx - 1].Volume,
                LevelVolumeRelations[lastIdx].WaterLevel,
                LevelVolumeRelations[lastIdx].Volume,
                waterLevel);
		}

		/// <summary>
		/// Gets the current usable volume wrt minimumExploitation level and total storage volume
		/// </summary>
		/// <returns>the usable volume percentage</returns>
		public virtual double GetCurrentUsableVolumePercentage()
		{
			return GetUsableVolumePercentage(CurrentLevel);
		}

		/// <summary>
		/// Gets the usable volume percentage at a water level
		/// </summary>
		/// <param name="waterLevel">the water level</param>
		/// <returns>the usable volume percentage</returns>
		public virtual double GetUsableVolumePercentage(double waterLevel)
		{
			// Levels outside [MinimumExplorationLevel, FullStorgeLevel] clamp to 0 or 100 without
			// reading the table. Inside that range, both bounds must lie within the table's
			// levels, or GetVolumeFromLevel throws. Bounds 105 and 110 with the rows above give
			// volumes 1000 and 3000, so level 107.5 (volume 2000) gives 50. Equal bounds at the
			// same level give 0/0, which is NaN.
			if (waterLevel < MinimumExplorationLevel)
				return 0;

			if (waterLevel > FullStorgeLevel)
				return 100;

			double minimumLevelVolume = GetVolumeFromLevel(MinimumExplorationLevel);
			double fullStorgeVolume = 	GetVolumeFromLevel(FullStorgeLevel);
			double currentVolume = GetVolumeFromLevel(waterLevel);

			return ((currentVolume - minimumLevelVolume) / (fullStorgeVolume - minimumLevelVolume)) * 100;
		}

		/// <summary>
		/// Gets the water level from a percentage of usable volume
		/// </summary>
		/// <param name="percentage">the percentage</param>
		/// <returns>the level</returns>
		public virtual double GetLevelFromPercentageOfUsableVolume(double percentage)
		{
			// Maps the percentage linearly between the bound volumes, then back through
			// GetLevelFromVolume: 50 gives 1000 + 2000·50/100 = 2000, which is level 107.5. With
			// CalculateLevel false, the result is ImposedLevel for any valid percentage.
			if (percentage < 0 || percentage > 100)
				throw new NotSupportedException("Invalid percentage");

			double minimumLevelVolume = GetVolumeFromLevel(MinimumExplorationLevel);
			double fullStorgeVolume = GetVolumeFromLevel(FullStorgeLevel);
			double volume = minimumLevelVolume + ((fullStorgeVolume - minimumLevelVolume) * percentage)/100;
			return GetLevelFromVolume(volume);
		}

		/// <summary>
		/// Computes y0 + (x − x0)(y1 − y0)/(x1 − x0). Equal x0 and x1 divide by zero, giving NaN or
		/// infinity rather than an exception, so consecutive rows must differ in the key being
		/// searched.
		/// </summary>
		private static double LinearInterpolation(double x0, double y0, double x1, double y1, double x)
		{
			return y0 + ((x - x0) * y1 - (x - x0) * y0) / (x1 - x0);
		}

		#region Overriden methods

		/// <summary>
		/// Any ValleyDamedReservoir, subclasses included, with the same ID, Name and ExternalID
		/// counts as equal; null and other types give false.
		/// </summary>
		public override bool Equals(object obj)
		{
			if (obj is ValleyDamedReservoir)
			{
				ValleyDamedReservoir reservoir = obj as ValleyDamedReservoir;
				return (this.ID == reservoir.ID
						&& this.Name == reservoir.Name
						&& this.ExternalID == reservoir.ExternalID);
			}
			else
				return false;
		}

		/// <summary>
		/// Hashes ID and Name, a subset of the fields Equals compares, so equal instances hash
		/// alike; a null Name falls back to ID's hash alone.
		/// </summary>
		public override int GetHashCode()
		{
			if (Name != null)
				return ID.GetHashCode() * Name.GetHashCode();
			else
				return ID.GetHashCode();
		}
		#endregion
	}
}

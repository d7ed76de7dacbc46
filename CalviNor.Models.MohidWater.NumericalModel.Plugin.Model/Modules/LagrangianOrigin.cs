/*
 * Describes one discharge origin for Lagrangian particle tracking: how and where particles are
 * emitted, how they move and drift, and which properties they carry. The constructor gives the
 * scalar settings defaults and creates an empty property list, while the oil and HNS sections stay
 * null. The two Add methods append a LagrangianProperty, one with a constant concentration and one
 * pointing at a time series file. Clone builds a copy through reflection, pairing properties by
 * position.
 */
using System;
using System.Collections.Generic;

namespace CalviNor.Models.MohidWater.NumericalModel.Modules
{
    public class LagrangianOrigin : ICloneable
    {

        public IList<LagrangianProperty> LagrangianProperties { get; set; }

        /// <summary>
        /// The constructor creates neither section, so both are null until assigned, and Clone
        /// passes on whatever reference is set.
        /// </summary>
        public LagrangianOil LagrangianOil { get; set; }
        public LagrangianHNS LagrangianHNS { get; set; }

        public string OriginName { get; set; }
        public bool Old { get; set; }
        public bool Float { get; set; }
        public string EmissionSpatial { get; set; }
        public string EmissionTemporal { get; set; }
        public double DtEmit { get; set; }
        public double Flow { get; set; }
        public double PointVolume { get; set; }
        public string Movement { get; set; }
        public string TurbV { get; set; }
        public double VarVelH { get; set; }
        public double VarVelHX { get; set; }
        public int NumberParticles { get; set; }
        public int NumberParticlesPerTimeStep { get; set; }
        /// <summary>
        /// The constructor assigns arrays here, so these lists have a fixed length of two, and
        /// calling Add or Remove on them throws NotSupportedException.
        /// </summary>
        public IList<int> PositionCells { get; set; }
        public IList<double> PositionCoordinates { get; set; }
        public double DepthCells { get; set; }
        public double TVol200 { get; set; }
        public string VolumeIncrease { get; set; }
        public double VolFac { get; set; }
        public int AccidentMethod { get; set; }
        public DateTime AccidentTime { get; set; }
        public bool SurfaceEmission { get; set; }
        public double DepthFromFreeSurface { get; set; }
        public bool MantainDepth { get; set; }
        public bool Advection { get; set; }
        public double WindCoef { get; set; }
        public int WindDriftCorrection { get; set; }
        public double WindDriftAngle { get; set; }
        public bool StokesDrift { get; set; }
        public string StokesDriftMethod { get; set; }
        public bool Beaching { get; set; }
        public int AreaMethod { get; set; }
        public int BoxNumber { get; set; }
        public int MethodBwDropletsDiameter { get; set; }
        public double ImmersionRatio { get; set; }
        public bool Drowned { get; set; }


        public LagrangianOrigin()
        {
            OriginName = "Deafult Discharge Name";
            Old = false;
            Float = false;
            EmissionSpatial = "Point";
            EmissionTemporal = "Continuous";
            DtEmit = 5;
            Flow = 0.1;
            Movement = "SullivanAllen";
            TurbV = "Constant";
            VarVelHX = 0.0015;
            VarVelH = 0.003;
            PositionCells = new[] { -999, -999 };
            PositionCoordinates = new[] { -999.0, -999.0 };
            DepthCells = 0;
            TVol200 = -99;
            VolumeIncrease = "";
            VolFac = -99;
            NumberParticles = -1;
            NumberParticlesPerTimeStep = -1;
            PointVolume = 1;
            AccidentMethod = 1;
            SurfaceEmission = true;
            DepthFromFreeSurface = 0.5;
            MantainDepth = true;
            Advection = true;
            WindCoef = 0.025;
            WindDriftCorrection = 0;
            WindDriftAngle = 0;
            StokesDrift = false;
            StokesDriftMethod = "LonguetHigginsDeep";
            Beaching = false;
            AreaMethod = 3;
            BoxNumber = 1;
            MethodBwDropletsDiameter = 1;
            ImmersionRatio = 50;
            Drowned = false;
            // The list is created here so the Add methods can append without a null check.
            LagrangianProperties = new List<LagrangianProperty>();

        }


        /// <summary>
        /// Each call appends a new entry, even when one with the same name already exists.
        /// Description copies the name, and ConcVariable keeps the false set by the
        /// LagrangianProperty constructor, which marks the concentration as constant.
        /// </summary>
        public void AddNewPropertyConstant(string propertyName, string propertyUnits, double concentration, double ambientConc, bool equalToAmb)
        {

            var temp = new LagrangianProperty();

            temp.Name = propertyName;
            temp.Description = temp.Name;
            temp.Units = propertyUnits;

            temp.Concentration = concentration;
            temp.AmbientConc = ambientConc;
            temp.EqualToAmbient = equalToAmb;
            LagrangianProperties.Add(temp);

        }

        public void AddNewPropertyTimeSeries(string propertyName, string propertyUnits, string timeSeriesPath, int timeSeriesColumn, double ambientConc, bool equalToAmb)
        {

            var temp = new LagrangianProperty();

            temp.Name = propertyName;
            temp.Description = temp.Name;
            temp.Units = propertyUnits;

            // Marks the concentration as variable. Concentration keeps its default of 0, and the
            // file path and column are stored in DischargeFile and ConcColumn instead.
            temp.ConcVariable = true;
            temp.DischargeFile = timeSeriesPath;
            temp.ConcColumn = timeSeriesColumn;
            temp.AmbientConc = ambientConc;
            temp.EqualToAmbient = equalToAmb;
            LagrangianProperties.Add(temp);

        }

        /// <summary>
        /// Creates a new instance and copies the values of all writable public properties into it.
        /// </summary>
        /// <returns>a copy of this object</returns>
        public virtual object Clone()
        {
            // Creating the runtime type lets a subclass clone to its own type, but that type needs
            // a public parameterless constructor. The new object starts with constructor defaults
            // that the loop then overwrites.
            var instance = Activator.CreateInstance(GetType());          
            var instanceProperties = instance.GetType().GetProperties();

            int count = 0;
            // Both property arrays come from the same runtime type, so one shared index pairs each
            // property with its counterpart. The count advances even for read-only properties to
            // keep that pairing aligned, and those properties keep their constructor values.
            foreach (var prop in GetType().GetProperties())
            {
                if (prop.CanWrite)
                {
                    // Values are assigned as they are, so reference-typed properties such as
                    // LagrangianProperties, PositionCells and LagrangianOil end up shared between
                    // the original and the copy.
                    instanceProperties[count].SetValue(instance, prop.GetValue(this, null), null);
                }
                count++;
            }

            return instance;
        }

    }
}

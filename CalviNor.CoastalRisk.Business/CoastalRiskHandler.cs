using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using CalviNor.CoastalRisk.DAL;
using CalviNor.CoastalRisk.Domain;
using CalviNor.Shared.Business;
using CalviNor.Shared.DAL;
using CalviNor.Shared.Domain;
using CalviNor.Utils;
using CalviNor.VehicleTracking.Business;
using CalviNor.VehicleTracking.DAL;
using CalviNor.VehicleTracking.Domain;
using Common.Logging;
using GeoAPI.Geometries;
using ICSharpCode.SharpZipLib.Zip;
using MOHID.Operational.Business;
using MOHID.Operational.DAL;
using MOHID.Operational.Domain;

using SharpMap.Data;
using SharpMap.Data.Providers;
using NetTopologySuite.Geometries;
using PT.FrameworkIntegration.DAL;
using Quartz;

namespace CalviNor.CoastalRisk.Business
{
    /// <summary>
    /// Stateless static handler. Public entry points take their settings from a passed
    /// Configuration or from Configuration.CurrentConfiguration, and open a new database session
    /// scope for each step that reads or writes, so no session outlives a single step.
    /// </summary>
    public static class CoastalRiskHandler
    {
        /// <summary>
        /// Sentinel returned by the severity methods when no spill volume is available: a vessel
        /// class other than cargo, tanker or fishing, an accident type with no volume, or no
        /// Lagrangian result file. Real severities are clamped to 0–8, so the exact equality tests
        /// against this value can never match a real index.
        /// </summary>
        private const double ignoreValue = -100000;

        /// <summary>
        /// Service entry point: rates every vessel at the given instant with the current
        /// configuration, always saves the results, and returns the computed list. It passes no
        /// progress reporter and a token that never cancels.
        /// </summary>
        public static IList<VesselRisk> DetermineVesselRiskService(DateTime dateTimeToCalculateVesselRisk)
        {
            ILog log = LogManager.GetLogger(typeof(CoastalRiskHandler));
            log.Debug("Vessel Risk Calculation: Service Start (Vessel Risk Determination)");

            IList<VesselRisk> vesselRisksToReturn;
            DetermineVesselRisk(dateTimeToCalculateVesselRisk,
                true,
                Configuration.CurrentConfiguration,
                null,
                CancellationToken.None, out vesselRisksToReturn);

            log.Debug("Vessel Risk Calculation: Service Finish (Vessel Risk Determination)");

            return vesselRisksToReturn;
        }

        /// <summary>
        /// Computes one VesselRisk per vessel position seen in the back window before the instant,
        /// and saves them when saveRiskInDatabase is true. Fields, domains, vessels and location
        /// geometries are all read in one session scope; the per-vessel arithmetic then runs with
        /// no session open. The out list is assigned an empty list before any check, so every early
        /// return leaves it empty rather than null.
        /// </summary>
        public static void DetermineVesselRisk(DateTime dateTimeToCalculateVesselRisk,
            bool saveRiskInDatabase, 
            Configuration currentConfiguration, IProgress<Tuple<int, string>> progress, 
            CancellationToken cts,
            out IList<VesselRisk> vesselRisksToReturn)
        {
            ILog log = LogManager.GetLogger(typeof(CoastalRiskHandler));

            log.Debug("Coastal Risk Calculation: Start (Vessel)");
            vesselRisksToReturn = new List<VesselRisk>();

            // A null configuration falls back to the current one, so every later read of
            // currentConfiguration in this method sees a value.
            if (currentConfiguration == null)
            {
                currentConfiguration = Configuration.CurrentConfiguration;
                log.Debug("Coastal Risk Calculation: Configuration = null!!");
            }

            ModelDomain windFieldModelDomain;
            ModelDomain currentFieldModelDomain;
            ModelDomain waveFieldModelDomain;

            GridData windField;
            Parameter windParameter;
            GridData currentField;
            Parameter currentParameter;
            GridData waveField;
            Parameter waveParameter;

            GeometryCollection coastLine;

            VehiclesAtInstantView vehiclesAtInstantView;

            using (ISessionScope sessionScope = BDManagerBaseClass.GetInstance().NewISessionScope(false))
            {
                var operationalDal = new OperationalDAL(sessionScope);

                // Domains are looked up by the configured names. A null result is not acted on
                // yet: the fields below are loaded first, and the domain check afterwards decides
                // whether the run goes on.
                windFieldModelDomain = operationalDal.ModelDomain.GetByName(currentConfiguration.ModelDomainNameForMeteorological);
                currentFieldModelDomain = operationalDal.ModelDomain.GetByName(currentConfiguration.ModelDomainNameForHydrodynamic);
                waveFieldModelDomain = operationalDal.ModelDomain.GetByName(currentConfiguration.ModelDomainNameForWaves);

                // These three literal parameter names select the wind, current and wave values
                // that the frequency tables are looked up with; the same Parameter objects are
                // used for both the file and the stored-model reads.
                windParameter = ParameterManager.Instance.CheckParameterExistenceInDb(sessionScope, new Parameter("wind modulus"));
                currentParameter = ParameterManager.Instance.CheckParameterExistenceInDb(sessionScope, new Parameter("velocity modulus"));
                waveParameter = ParameterManager.Instance.CheckParameterExistenceInDb(sessionScope, new Parameter("significant wave height"));

                // Each field prefers a configured HDF file when the path is set and the file
                // exists; otherwise it is read from stored model data of the matching domain at
                // the same instant. If a field ends up null, getValueFromModel later returns its
                // default of 1 for every position.
                if (!string.IsNullOrEmpty(currentConfiguration.PathToFileMM5) && File.Exists(currentConfiguration.PathToFileMM5))
                {
                    windField = HDFFileHandler.GetGridDataFromHDFFile(currentConfiguration.PathToFileMM5, windParameter, dateTimeToCalculateVesselRisk);
                }
                else
                {
                    windField = ModelledHDFFileHandler.GetModelGridData(operationalDal, windFieldModelDomain, windParameter, dateTimeToCalculateVesselRisk);
                }

                if (!string.IsNullOrEmpty(currentConfiguration.PathToFileMohid) && File.Exists(currentConfiguration.PathToFileMohid))
                {
                    currentField = HDFFileHandler.GetGridDataFromHDFFile(currentConfiguration.PathToFileMohid, currentParameter, dateTimeToCalculateVesselRisk);
                }
                else
                {
                    currentField = ModelledHDFFileHandler.GetModelGridData(operationalDal, currentFieldModelDomain, currentParameter, dateTimeToCalculateVesselRisk);
                }

                if (!string.IsNullOrEmpty(currentConfiguration.PathToFileWW3) && File.Exists(currentConfiguration.PathToFileWW3))
                {
                    waveField = HDFFileHandler.GetGridDataFromHDFFile(currentConfiguration.PathToFileWW3, waveParameter, dateTimeToCalculateVesselRisk);
                }
                else
                {
                    waveField = ModelledHDFFileHandler.GetModelGridData(operationalDal, waveFieldModelDomain, waveParameter, dateTimeToCalculateVesselRisk);
                }

                // Even when all three fields came from files, a missing domain ends the run with
                // the empty list. The log names only the first missing one, in the order
                // meteorological, hydrodynamic, waves.
                if (windFieldModelDomain == null || currentFieldModelDomain == null || waveFieldModelDomain == null)
                {
                    string name;
                    if (windFieldModelDomain == null) name = "Meteorological";
                    else if (currentFieldModelDomain == null) name = "Hydrodynamic";
                    else name = "Waves";

                    log.Debug("Coastal Risk Calculation: Finish (Vessel) - Reason: No model domain (" + name + ") found");
                    return;
                }

                // The back window is VesselBackWindowMinutes converted to whole minutes. A null or
                // empty set of positions ends the run here, before the location geometries are
                // loaded.
                vehiclesAtInstantView = new VehiclesAtInstantView(dateTimeToCalculateVesselRisk, new TimeSpan(0, Convert.ToInt32(currentConfiguration.VesselBackWindowMinutes), 0));
                if (vehiclesAtInstantView.VehiclesPositions == null || vehiclesAtInstantView.VehiclesPositions.Count == 0)
                {
                    log.Debug("Coastal Risk Calculation: Finish (Vessel) - Reason: No vessels found");
                    return;
                }

                var coastalRiskDal = new CoastalRiskDAL(sessionScope);
                // All active location geometries are gathered into one collection. Every "distance
                // to coast" computed later is the distance from the position to the nearest of
                // these geometries, so deactivating a location changes the distances too.
                coastLine = new GeometryCollection(coastalRiskDal.GeoLocation.GetAllActiveGeoLocation().Select(g => g.Geometry).ToArray());
            }

            IList<VesselRisk> vesselRisks = new List<VesselRisk>();

            foreach (VehiclePosition position in vehiclesAtInstantView.VehiclesPositions)
            {
                Vessel vessel = position.Vehicle as Vessel;
                // A position whose vehicle is not a Vessel ends the whole run at once: the method
                // returns with the empty list assigned at the start, and nothing computed so far
                // is saved or returned.
                if (vessel == null)
                {
                    log.Debug("Coastal Risk Calculation: Finish (Vessel) - Reason: Vessel not found!?");
                    return;
                }

                try
                {
                    VesselRisk vesselRisk = null;
                    // The shapefile test picks the formula set: inside the shallow-water polygon
                    // three accident types are rated (ship-to-ship, port collision, grounding),
                    // outside it four (ship-to-ship, foundering, grounding during navigation,
                    // drift grounding).
                    if (VesselInThreeMileZone(position.Geometry, currentConfiguration))
                    {
                        //Determine Risk for shallow waters using Eurocean Calculation Type:
                        vesselRisk = determineVesselRiskForShallowWaters(position,
                            windField, currentField, coastLine, currentConfiguration);
                    }
                    else
                    {
                        //Determine Risk for deep waters using MONALISA and Eurocean Calculation Type:
                        vesselRisk = determineVesselRiskForDeepWaters(position, windField, currentField, waveField, coastLine, currentConfiguration);
                    }
                    // A null result means a severity was missing for the vessel class or accident
                    // type, or the integrated value was NaN. Such positions are left out of both
                    // the saved and the returned lists.
                    if (vesselRisk != null)
                    {
                        vesselRisk.DateTimeOfRisk = dateTimeToCalculateVesselRisk;

                        // Guard applied before a record is kept: a NaN integrated value is stored
                        // as 0 so it cannot reach the database as NaN.
                        if (Double.IsNaN(vesselRisk.IntegratedRiskValueNonModelled))
                            vesselRisk.IntegratedRiskValueNonModelled = 0;

                        vesselRisks.Add(vesselRisk);
                    }
                }
                catch (Exception exception)
                {
                    // An exception for one vessel is logged and only that vessel is skipped; the
                    // loop carries on with the remaining positions.
                    log.Debug("Coastal Risk Calculation: Finish (Vessel) - Error in 3 Mile Zone", exception);
                }
            }

            // Saving uses a second session scope, opened only after every calculation has
            // finished. Each Save is tried on its own so one failing record does not stop the
            // others, and one Flush at the end writes them together. The logged count is the
            // number computed, not the number that saved without error.
            if (saveRiskInDatabase)
            {
                log.Debug("Coastal Risk Calculation: Saving in database - Starting");
                using (ISessionScope sessionScope = BDManagerBaseClass.GetInstance().NewISessionScope())
                {
                    foreach (VesselRisk vesselRisk in vesselRisks)
                    {
                        if (vesselRisk == null)
                            continue;

                        vesselRisk.DateTimeOfRisk = dateTimeToCalculateVesselRisk;
                        try
                        {
                            sessionScope.Save(vesselRisk);
                        }
                        catch (Exception exception)
                        {
                            log.Error("Error saving Vessel Risk. ", exception);
                        }
                    }
                    sessionScope.Flush();
                }
                log.Debug("Coastal Risk Calculation: Saving in database - Finish [Saved: " + vesselRisks.Count + "]");
            }
            log.Debug("Coastal Risk Calculation: Finish (Vessel)");
            // Reached only after a full run; the list holds exactly the non-null results, whether
            // or not they were saved.
            vesselRisksToReturn = vesselRisks;
        }


        /// <summary>
        /// Rates ship-to-ship collision, port collision and grounding for a position inside the
        /// shallow-water zone. Each yearly frequency is a configured constant times the partial
        /// factor (current, wind, speed, hours per year), times the coast-proximity factor, times a
        /// per-class factor; severities come from the spill volume of the vessel class. Returns
        /// null when any non-modelled severity is the sentinel or the integrated value is NaN.
        /// </summary>
        private static VesselRisk determineVesselRiskForShallowWaters(VehiclePosition position,
           GridData windField,
           GridData currentField,
           GeometryCollection coastLine,
           Configuration currentConfiguration)
        {
            // Wind and current read 1 when the grid is null, the cell is unmapped or the position
            // is off the grid, so the band tables are then looked up at 1.
            double windFromModel = getValueFromModel(position, windField, 1);//windValueModel

            double currentFromModel = getValueFromModel(position, currentField, 1);//currentValueModel

            var vessel = position.Vehicle as Vessel;
            if (vessel == null) if (Debugger.IsAttached) Debugger.Break();

            // Partial factor shared by all three shallow-water accident types; see
            // calculatePartialFactorCurrentWind for the formula and a worked number.
            var partialFactor = calculatePartialFactorCurrentWind(currentFromModel, windFromModel, position.Speed, currentConfiguration);

            // Geometry.Distance works in coordinate units; multiplying by the distance GPSUtility
            // gives for one degree of longitude at the vessel's latitude turns it into GPSUtility
            // distance units before the band lookup.
            double Distance = position.Geometry.Distance(coastLine)*GPSUtility.CalculateDistanceBetweenGPSCoordinates(position.Longitude, position.Latitude,
                                                                                  position.Longitude + 1, position.Latitude);

            // Coast proximity scales the partial factor once, so all three shallow-water
            // frequencies share it. A distance that falls in no band of the table gives factor 0
            // and makes all three frequencies 0.
            partialFactor *= GetValueFromListRelationKeyFromTo(currentConfiguration.CorrectionFactorCoastProximityTableRelation,
                Distance);

            //Determine Probabilities according to management guide:

            var probabilityValueCollisionShipToShip = calculateRiskForShallowWaters
                (partialFactor,
                    CoastalRiskTypes.ShipToShipCollision,
                    vessel.VesselType,
                    currentConfiguration);

            var probabilityValuePortCollision = calculateRiskForShallowWaters
                (
                    partialFactor,
                    CoastalRiskTypes.PortCollision,
                    vessel.VesselType,
                    currentConfiguration
                );

            var probabilityValueGrounding = calculateRiskForShallowWaters
                (
                    partialFactor,
                    CoastalRiskTypes.Grounding,
                    vessel.VesselType,
                    currentConfiguration
                );

            // Non-modelled severities depend only on vessel class, accident type and, for tankers,
            // dead weight. All three are computed before the sentinel check so that check can
            // cover them together.
            var severityIndexCollisionShipToShip = determineSeverityIndexForShallowWaters(vessel, CoastalRiskTypes.ShipToShipCollision);
            var severityIndexPortCollision = determineSeverityIndexForShallowWaters(vessel, CoastalRiskTypes.PortCollision);
            var severityIndexGrounding = determineSeverityIndexForShallowWaters(vessel, CoastalRiskTypes.Grounding);

            //risk modelled
            //Parameters to hold Modelled Severity Index
            var severityIndexCollisionShipToShipModelled = 0.0;
            var severityIndexPortCollisionModelled = 0.0;
            var severityIndexGroundingModelled = 0.0;

            // Modelled severities are computed here but applied only after the non-modelled record
            // exists; with Lagrangian risk off they stay 0.
            if (currentConfiguration.DetermineRiskUsingLagrangian)
            {
                severityIndexCollisionShipToShipModelled = determineSeverityIndexModelled(vessel, CoastalRiskTypes.ShipToShipCollision, currentConfiguration);
                severityIndexPortCollisionModelled = determineSeverityIndexModelled(vessel, CoastalRiskTypes.PortCollision, currentConfiguration);
                severityIndexGroundingModelled = determineSeverityIndexModelled(vessel, CoastalRiskTypes.Grounding, currentConfiguration);
            }

            // One missing non-modelled severity drops the whole position, even when the other two
            // accident types had values.
            if (severityIndexCollisionShipToShip == ignoreValue || severityIndexPortCollision == ignoreValue ||
                severityIndexGrounding == ignoreValue)
            {
                return null;
            }

            

            // Frequency index example: a yearly frequency of 0.001 gives log10 = -3, plus 6 = 3. A
            // frequency of 0 gives negative infinity, which the 0–8 clamp turns into 0.
            var probabilityIndexValueCollisionShipToShip = determineProbabilityIndexValue(probabilityValueCollisionShipToShip);
            var probabilityIndexValuePortCollision = determineProbabilityIndexValue(probabilityValuePortCollision);
            var probabilityIndexValueGrounding = determineProbabilityIndexValue(probabilityValueGrounding);

            // Risk per accident type is frequency index plus severity, so with both clamped it
            // lies in 0–16; for example index 3 plus severity 4.01 gives 7.01.
            var riskValueCollisionShipToShip = probabilityIndexValueCollisionShipToShip + severityIndexCollisionShipToShip;
            var riskValuePortCollision = probabilityIndexValuePortCollision + severityIndexPortCollision;
            var riskValueGrounding = probabilityIndexValueGrounding + severityIndexGrounding;

            // This overload takes the three shallow-water accident types in the order
            // ship-to-ship, port collision, grounding, for risks, frequencies, indexes and
            // severities alike; the deep-water overload below takes four.
            var vesselRisk = new VesselRisk(position,
                riskValueCollisionShipToShip,
                riskValuePortCollision,
                riskValueGrounding,
                probabilityValueCollisionShipToShip,
                probabilityValuePortCollision,
                probabilityValueGrounding,
                probabilityIndexValueCollisionShipToShip,
                probabilityIndexValuePortCollision,
                probabilityIndexValueGrounding,
                severityIndexCollisionShipToShip,
                severityIndexPortCollision,
                severityIndexGrounding);

            // Integrated value = index of the summed frequencies + frequency-weighted mean
            // severity. If every frequency is 0 the mean divides 0 by 0 and gives NaN, which drops
            // the position on the next line.
            vesselRisk.IntegratedRiskValueNonModelled = determineIntegratedRiskValue(vesselRisk, false);

            if (Double.IsNaN(vesselRisk.IntegratedRiskValueNonModelled))
                return null;

            // Modelled values are set all together or reset all together: one missing result file
            // for any of the three types zeroes every modelled severity, every modelled risk and
            // the integrated modelled value.
            if (currentConfiguration.DetermineRiskUsingLagrangian)
            {
                if (severityIndexCollisionShipToShipModelled == ignoreValue ||
                    severityIndexPortCollisionModelled == ignoreValue ||
                    severityIndexGroundingModelled == ignoreValue)
                {
                    vesselRisk.SeverityIndexCollisionShipToShipModelled = 0;
                    vesselRisk.SeverityIndexPortCollisionModelled = 0;
                    vesselRisk.SeverityIndexGroundingModelled = 0;

                    vesselRisk.RiskValueCollisionShipToShipModelled = 0;
                    vesselRisk.RiskValuePortCollisionModelled = 0;
                    vesselRisk.RiskValueGroundingModelled = 0;
                    vesselRisk.IntegratedRiskValueModelled = 0;
                }
                else
                {
                    vesselRisk.SeverityIndexCollisionShipToShipModelled = severityIndexCollisionShipToShipModelled;
                    vesselRisk.SeverityIndexPortCollisionModelled = severityIndexPortCollisionModelled;
                    vesselRisk.SeverityIndexGroundingModelled = severityIndexGroundingModelled;


                    // Modelled risks reuse the non-modelled frequency indexes; only severity
                    // differs between the two sets.
                    vesselRisk.RiskValueCollisionShipToShipModelled = probabilityIndexValueCollisionShipToShip + severityIndexCollisionShipToShipModelled;
                    vesselRisk.RiskValuePortCollisionModelled = probabilityIndexValuePortCollision + severityIndexPortCollisionModelled;
                    vesselRisk.RiskValueGroundingModelled = probabilityIndexValueGrounding + severityIndexGroundingModelled;
                    // This must run after the modelled severities are stored on the record,
                    // because determineIntegratedRiskValue reads them from the record rather than
                    // from the local variables.
                    vesselRisk.IntegratedRiskValueModelled = determineIntegratedRiskValue(vesselRisk, true);
                }
            }

            return vesselRisk;
        }


        /// <summary>
        /// Rates ship-to-ship collision, foundering, grounding during navigation and drift
        /// grounding for positions outside the shallow-water zone. It mirrors the shallow-water
        /// method, with wave height added as an input, per-accident band lookups done inside
        /// calculateRiskForDeepWaters, and the deep-water severity fits and class factors in place
        /// of the shallow-water ones.
        /// </summary>
        private static VesselRisk determineVesselRiskForDeepWaters(VehiclePosition position,
            GridData windField,
            GridData currentField,
            GridData waveField,
            GeometryCollection coastLine,
            Configuration currentConfiguration)
        {
            // The caller has already returned for any vehicle that is not a Vessel, so vessel is
            // not null here.
            var vessel = position.Vehicle as Vessel;

            // Visibility is held at 1 for every position, so the visibility tables are always
            // looked up at 1.
            double visibility = 1;

            double windFromModel = getValueFromModel(position, windField, 1);//windValueModel
            double currentFromModel = getValueFromModel(position, currentField, 1);//currentValueModel
            // Wave height also reads 1 when the wave field is null or the cell is unmapped or off
            // the grid.
            double wavesFromModel = getValueFromModel(position, waveField, 1);//waveValueModel

            // Partial factor used by ship-to-ship, grounding during navigation and drift
            // grounding; foundering builds its own factor from speed alone.
            var partialFactor = calculatePartialFactorCurrentWind(currentFromModel, windFromModel, position.Speed, currentConfiguration);

            //Determine Probabilities according to management guide:
            var probabilityValueCollisionShipToShip = calculateRiskForDeepWaters
                (partialFactor,
                position.Speed,
                visibility,
                wavesFromModel,
                position,
                coastLine,
                CoastalRiskTypes.ShipToShipCollision,
                vessel.VesselType,
                currentConfiguration);

            var probabilityValueFoundering = calculateRiskForDeepWaters
                (partialFactor,
                    position.Speed,
                    visibility,
                    wavesFromModel,
                    position,
                    coastLine,
                    CoastalRiskTypes.Foundering,
                    vessel.VesselType,
                    currentConfiguration);

            var probabilityValueGroundingDuringNavigation = calculateRiskForDeepWaters
                (
                    partialFactor,
                    position.Speed,
                    visibility,
                    wavesFromModel,
                    position,
                    coastLine,
                    CoastalRiskTypes.GroundingDuringNavigation,
                    vessel.VesselType,
                    currentConfiguration
                );

            var probabilityValueDriftGrounding = calculateRiskForDeepWaters
                (
                    partialFactor,
                    position.Speed,
                    visibility,
                    wavesFromModel,
                    position,
                    coastLine,
                    CoastalRiskTypes.DriftGrounding,
                    vessel.VesselType,
                    currentConfiguration
                );

            //Determine Severity Index and Risk - Non Modelled
            var severityIndexCollisionShipToShip = determineSeverityIndexForDeepWaters(vessel, CoastalRiskTypes.ShipToShipCollision);
            // Fishing vessels still get deep-water severities here, while their deep-water
            // frequency factor is 0 (see getVesselRiskForDeepWaterByVesselType).
            var severityIndexFoundering = determineSeverityIndexForDeepWaters(vessel, CoastalRiskTypes.Foundering);
            var severityIndexGroundingDuringNavigation = determineSeverityIndexForDeepWaters(vessel, CoastalRiskTypes.GroundingDuringNavigation);
            var severityIndexDriftGrounding = determineSeverityIndexForDeepWaters(vessel, CoastalRiskTypes.DriftGrounding);

            //risk modelled
            //Parameters to hold Modelled Values
            var severityIndexCollisionShipToShipModelled = 0.0;
            var severityIndexFounderingModelled = 0.0;
            var severityIndexGroundingDuringNavigationModelled = 0.0;
            var severityIndexDriftGroundingModelled = 0.0;

            if (currentConfiguration.DetermineRiskUsingLagrangian)
            {
                severityIndexCollisionShipToShipModelled = determineSeverityIndexModelled(vessel, CoastalRiskTypes.ShipToShipCollision, currentConfiguration);
                severityIndexFounderingModelled = determineSeverityIndexModelled(vessel, CoastalRiskTypes.Foundering, currentConfiguration);
                severityIndexGroundingDuringNavigationModelled = determineSeverityIndexModelled(vessel, CoastalRiskTypes.GroundingDuringNavigation, currentConfiguration);
                severityIndexDriftGroundingModelled = determineSeverityIndexModelled(vessel, CoastalRiskTypes.DriftGrounding, currentConfiguration);
            }

            // As in shallow water, one missing non-modelled severity among the four drops the
            // whole position.
            if (severityIndexCollisionShipToShip == ignoreValue ||
                severityIndexFoundering == ignoreValue ||
                severityIndexGroundingDuringNavigation == ignoreValue ||
                severityIndexDriftGrounding == ignoreValue)
            {
                return null;
            }

            // For fishing vessels all four frequencies are 0, so each of these indexes is 0 after
            // the clamp.
            var probabilityIndexValueCollisionShipToShip = determineProbabilityIndexValue(probabilityValueCollisionShipToShip);
            var probabilityIndexValueFoundering = determineProbabilityIndexValue(probabilityValueFoundering);
            var probabilityIndexValueDriftGrounding = determineProbabilityIndexValue(probabilityValueDriftGrounding);
            var probabilityIndexValueGroundingDuringNavigation = determineProbabilityIndexValue(probabilityValueGroundingDuringNavigation);


            // Same sum as in shallow water: index plus severity per accident type.
            var riskValueCollisionShipToShip = probabilityIndexValueCollisionShipToShip + severityIndexCollisionShipToShip;
            var riskValueFoundering = probabilityIndexValueFoundering + severityIndexFoundering;
            var riskValueDriftGrounding = probabilityIndexValueDriftGrounding + severityIndexDriftGrounding;
            var riskValueGroundingDuringNavigation = probabilityIndexValueGroundingDuringNavigation + severityIndexGroundingDuringNavigation;

            // The argument order here is ship-to-ship, foundering, drift grounding, then grounding
            // during navigation, for risks, frequencies, indexes and severities alike; keep it
            // when adding fields.
            var vesselRisk = new VesselRisk(position,
                riskValueCollisionShipToShip,
                riskValueFoundering,
                riskValueDriftGrounding,
                riskValueGroundingDuringNavigation,
                probabilityValueCollisionShipToShip,
                probabilityValueFoundering,
                probabilityValueDriftGrounding,
                probabilityValueGroundingDuringNavigation,
                probabilityIndexValueCollisionShipToShip,
                probabilityIndexValueFoundering,
                probabilityIndexValueDriftGrounding,
                probabilityIndexValueGroundingDuringNavigation,
                severityIndexCollisionShipToShip,
                severityIndexFoundering,
                severityIndexDriftGrounding,
                severityIndexGroundingDuringNavigation);

            // Same NaN rule as in shallow water: all-zero frequencies give NaN and drop the
            // position.
            vesselRisk.IntegratedRiskValueNonModelled = determineIntegratedRiskValue(vesselRisk, false);

            if (Double.IsNaN(vesselRisk.IntegratedRiskValueNonModelled))
                return null;

            // All four modelled severities must be present for any modelled value to be kept;
            // otherwise all are reset to 0.
            if (currentConfiguration.DetermineRiskUsingLagrangian)
            {
                if (severityIndexCollisionShipToShipModelled == ignoreValue ||
                    severityIndexFounderingModelled == ignoreValue ||
                    severityIndexDriftGroundingModelled == ignoreValue ||
                    severityIndexGroundingDuringNavigationModelled == ignoreValue)
                {
                    vesselRisk.SeverityIndexCollisionShipToShipModelled = 0;
                    vesselRisk.SeverityIndexFounderingModelled = 0;
                    vesselRisk.SeverityIndexDriftGroundingModelled = 0;
                    vesselRisk.SeverityIndexGroundingDuringNavigationModelled = 0;

                    vesselRisk.RiskValueCollisionShipToShipModelled = 0;
                    vesselRisk.RiskValueFounderingModelled = 0;
                    vesselRisk.RiskValueDriftGroundingModelled = 0;
                    vesselRisk.RiskValueGroundingDuringNavigationModelled = 0;
                    vesselRisk.IntegratedRiskValueModelled = 0;
                }
                else
                {
                    vesselRisk.SeverityIndexCollisionShipToShipModelled = severityIndexCollisionShipToShipModelled;
                    vesselRisk.SeverityIndexFounderingModelled = severityIndexFounderingModelled;
                    vesselRisk.SeverityIndexDriftGroundingModelled = severityIndexDriftGroundingModelled;
                    vesselRisk.SeverityIndexGroundingDuringNavigationModelled = severityIndexGroundingDuringNavigationModelled;


                    vesselRisk.RiskValueCollisionShipToShipModelled = probabilityIndexValueCollisionShipToShip + severityIndexCollisionShipToShipModelled;
                    vesselRisk.RiskValueFounderingModelled = probabilityIndexValueFoundering + severityIndexFounderingModelled;
                    vesselRisk.RiskValueDriftGroundingModelled = probabilityIndexValueDriftGrounding + severityIndexDriftGroundingModelled;
                    vesselRisk.RiskValueGroundingDuringNavigationModelled = probabilityIndexValueGroundingDuringNavigation + severityIndexGroundingDuringNavigationModelled;
                    vesselRisk.IntegratedRiskValueModelled = determineIntegratedRiskValue(vesselRisk, true);
                }

            }
            return vesselRisk;
        }

        /// <summary>
        /// Product of the current-speed band factor, the wind-speed band factor, vessel speed and
        /// 8,760 hours in a year. Example: factors 1.2 and 1.5 with speed 10 give 1.2 × 1.5 × 10 ×
        /// 8,760 = 157,680. A value outside every band of either table gives 0.
        /// </summary>
        private static double calculatePartialFactorCurrentWind(double currentFromModel, double windFromModel, double vesselSpeed, Configuration currentConfiguration)
        {
            return GetValueFromListRelationKeyFromTo(currentConfiguration.CorrectionFactorCurrentVelocityFactorTableRelation, currentFromModel) *
                GetValueFromListRelationKeyFromTo(currentConfiguration.CorrectionFactorWindVelocityTableRelation, windFromModel) *
                vesselSpeed * 365 * 24;
        }

        /// <summary>
        /// Yearly frequency for one shallow-water accident type: configured constant times
        /// partialFactor times the class factor. Example: constant 2e-9, partialFactor 157,680 and
        /// class factor 1.5 give about 4.7e-4. Any accident type outside the three shallow-water
        /// ones gives 0.
        /// </summary>
        private static double calculateRiskForShallowWaters(double partialFactor,
            CoastalRiskTypes riskType,
            Vessel.VesselTypes vesselType,
            Configuration currentConfiguration)
        {
            var value = 0.0;

            switch (riskType)
            {
                case CoastalRiskTypes.ShipToShipCollision:
                    value = currentConfiguration.ShallowWaterAccidentFrequencyConstantFactorForCollisionShipToShip * partialFactor;
                    break;

                case CoastalRiskTypes.PortCollision:
                    value = currentConfiguration.ShallowWaterAccidentFrequencyConstantFactorForPortCollision * partialFactor;
                    break;

                case CoastalRiskTypes.Grounding:
                    value = currentConfiguration.ShallowWaterAccidentFrequencyConstantFactorForGrounding * partialFactor;
                    break;

                default:
                    value = 0;
                    break;
            }

            // The class factor is applied last, so a class with factor 0 zeroes the frequency
            // whatever the conditions.
            return value * getVesselRiskForShallowWaterByVesselType(riskType, vesselType, currentConfiguration);
        }

        /// <summary>
        /// Per-class multiplier for shallow water. Classes are tried in the order cargo, tanker,
        /// fishing and the first match decides; any other class, or an accident type outside the
        /// three shallow-water ones, gives 0.
        /// </summary>
        private static double getVesselRiskForShallowWaterByVesselType(CoastalRiskTypes riskType, Vessel.VesselTypes vesselType, Configuration currentConfiguration)
        {
            if (VehicleTrackingHandler.IsVesselCargo(vesselType))
            {
                switch (riskType)
                {
                    case CoastalRiskTypes.ShipToShipCollision:
                        return currentConfiguration.ShallowWaterCorrectionFactorForCargoCollisionShipToShip;

                    case CoastalRiskTypes.PortCollision:
                        return currentConfiguration.ShallowWaterCorrectionFactorForCargoPortCollision;

                    case CoastalRiskTypes.Grounding:
                        return currentConfiguration.ShallowWaterCorrectionFactorForCargoGrounding;

                    default:
                        return 0;
                }
            }

            if (VehicleTrackingHandler.IsVesselTanker(vesselType))
            {
                switch (riskType)
                {
                    case CoastalRiskTypes.ShipToShipCollision:
                        return currentConfiguration.ShallowWaterCorrectionFactorForTankerCollisionShipToShip;

                    case CoastalRiskTypes.PortCollision:
                        return currentConfiguration.ShallowWaterCorrectionFactorForTankerPortCollision;

                    case CoastalRiskTypes.Grounding:
                        return currentConfiguration.ShallowWaterCorrectionFactorForTankerGrounding;

                    default:
                        return 0;
                }
            }

            if (VehicleTrackingHandler.IsVesselFishing(vesselType))
            {
                switch (riskType)
                {
                    case CoastalRiskTypes.ShipToShipCollision:
                        return currentConfiguration.ShallowWaterCorrectionFactorForFishingCollisionShipToShip;

                    case CoastalRiskTypes.PortCollision:
                        return currentConfiguration.ShallowWaterCorrectionFactorForFishingPortCollision;

                    case CoastalRiskTypes.Grounding:
                        return currentConfiguration.ShallowWaterFactorForFishingGrounding;

                    default:
                        return 0;
                }
            }
            return 0;
        }

        /// <summary>
        /// Clamps to the index scale [0, 8]. Negative infinity maps to 0 and positive infinity to
        /// 8; NaN fails both tests and is returned unchanged.
        /// </summary>
        private static double checkLimitBetween0and8(double value)
        {
            if (value < 0)
                return 0;

            if (value > 8)
                return 8;

            return value;
        }

        /// <summary>
        /// Maps a yearly frequency f to log10(f) + 6, clamped: 1e-6 gives 0, 1e-4 gives 2 and 100
        /// gives 8. f = 0 gives 0, and a negative f gives NaN.
        /// </summary>
        private static double determineProbabilityIndexValue(double value)
        {
            return checkLimitBetween0and8(Math.Log10(value) + 6);
        }

        /// <summary>
        /// Sum of the integrated frequency index and the frequency-weighted severity, the latter
        /// taken from the modelled or non-modelled severity fields depending on the flag.
        /// </summary>
        private static double determineIntegratedRiskValue(VesselRisk vesselRisk, bool modelled)
        {
            return determineIntegratedProbabilityIndex(vesselRisk) + determineIntegratedSeverityIndex(vesselRisk, modelled);
        }

        /// <summary>
        /// Applies the same log-plus-6 mapping as determineProbabilityIndexValue to the sum of all
        /// six frequency fields of the record.
        /// </summary>
        private static double determineIntegratedProbabilityIndex(VesselRisk vesselRisk)
        {
            return checkLimitBetween0and8(Math.Log10(determineSumOfProbabilty(vesselRisk)) + 6);
        }

        /// <summary>
        /// Adds all six frequency fields whatever the position type; fields not set by the
        /// constructor that was used contribute whatever value they hold.
        /// </summary>
        private static double determineSumOfProbabilty(VesselRisk vesselRisk)
        {
            return vesselRisk.ProbabilityValueCollisionShipToShip +
                   vesselRisk.ProbabilityValuePortCollision +
                   vesselRisk.ProbabilityValueGrounding +
                   vesselRisk.ProbabilityValueGroundingDuringNavigation +
                   vesselRisk.ProbabilityValueFoundering +
                   vesselRisk.ProbabilityValueDriftGrounding;
        }

        /// <summary>
        /// Frequency-weighted mean of the six severities, divided by the same sum as
        /// determineSumOfProbabilty. Example: frequencies 1e-3 and 1e-4 with severities 5 and 4
        /// give (5e-3 + 4e-4) / 1.1e-3 ≈ 4.91. A zero sum gives 0 / 0 = NaN.
        /// </summary>
        private static double determineIntegratedSeverityIndex(VesselRisk vesselRisk, bool modelled)
        {
            if (modelled)
            {
                return (vesselRisk.ProbabilityValueCollisionShipToShip * vesselRisk.SeverityIndexCollisionShipToShipModelled +
                            (vesselRisk.ProbabilityValuePortCollision * vesselRisk.SeverityIndexPortCollisionModelled) +
                            (vesselRisk.ProbabilityValueGrounding * vesselRisk.SeverityIndexGroundingModelled) +
                            (vesselRisk.ProbabilityValueGroundingDuringNavigation * vesselRisk.SeverityIndexGroundingDuringNavigationModelled) +
                            (vesselRisk.ProbabilityValueFoundering * vesselRisk.SeverityIndexFounderingModelled) +
                            (vesselRisk.ProbabilityValueDriftGrounding * vesselRisk.SeverityIndexDriftGroundingModelled)) /
                            determineSumOfProbabilty(vesselRisk);
            }

            return (vesselRisk.ProbabilityValueCollisionShipToShip * vesselRisk.SeverityIndexCollisionShipToShipNonModelled +
                            (vesselRisk.ProbabilityValuePortCollision * vesselRisk.SeverityIndexPortCollisionNonModelled) +
                            (vesselRisk.ProbabilityValueGrounding * vesselRisk.SeverityIndexGroundingNonModelled) +
                            (vesselRisk.ProbabilityValueGroundingDuringNavigation * vesselRisk.SeverityIndexGroundingDuringNavigationNonModelled) +
                            (vesselRisk.ProbabilityValueFoundering * vesselRisk.SeverityIndexFounderingNonModelled) +
                            (vesselRisk.ProbabilityValueDriftGrounding * vesselRisk.SeverityIndexDriftGroundingNonModelled)) /
                            determineSumOfProbabilty(vesselRisk);
        }

        /// <summary>
        /// Shallow-water severity from spill volume V with a natural-log fit per class, clamped to
        /// 0–8. Example: cargo ship-to-ship, V = 60, gives 0.4517 × ln 60 + 2.1643 ≈ 1.85 + 2.16 =
        /// 4.01. A volume of 0 or less, or a class outside cargo, tanker and fishing, gives
        /// ignoreValue.
        /// </summary>
        private static double determineSeverityIndexForShallowWaters(Vessel vessel, CoastalRiskTypes riskType)
        {
            if (VehicleTrackingHandler.IsVesselCargo(vessel.VesselType))
            {
                var oilSpill = getOilSpillValue(vessel, riskType);
                if (oilSpill > 0)
                    return checkLimitBetween0and8((0.4517 * Math.Log(oilSpill) + 2.1643));
                return ignoreValue;
            }
            else if (VehicleTrackingHandler.IsVesselTanker(vessel.VesselType))
            {
                var oilSpill = getOilSpillValue(vessel, riskType);
                if (oilSpill > 0)
                    return checkLimitBetween0and8((0.4693 * Math.Log(oilSpill) + 1.9903));
                return ignoreValue;
            }
            else if (VehicleTrackingHandler.IsVesselFishing(vessel.VesselType))
            {
                var oilSpill = getOilSpillValue(vessel, riskType);
                if (oilSpill > 0)
                    return checkLimitBetween0and8((0.4689 * Math.Log(oilSpill) + 1.666));
                return ignoreValue;
            }
            return ignoreValue;
        }

        /// <summary>
        /// Same fits and coefficients as the shallow-water severity, but the volume comes from the
        /// vessel's Lagrangian result file. It is called for both shallow and deep positions, so
        /// modelled deep-water severities use these shallow-water coefficients too.
        /// </summary>
        private static double determineSeverityIndexModelled(Vessel vessel, CoastalRiskTypes riskType, Configuration currentConfiguration)
        {
            if (VehicleTrackingHandler.IsVesselCargo(vessel.VesselType))
            {
                var oilSpill = getOilSpillValueModelled(vessel, riskType, currentConfiguration);
                if (oilSpill > 0)
                    return checkLimitBetween0and8((0.4517 * Math.Log(oilSpill) + 2.1643));
                return ignoreValue;
            }
            else if (VehicleTrackingHandler.IsVesselTanker(vessel.VesselType))
            {
                var oilSpill = getOilSpillValueModelled(vessel, riskType, currentConfiguration);
                if (oilSpill > 0)
                    return checkLimitBetween0and8((0.4693 * Math.Log(oilSpill) + 1.9903));
                return ignoreValue;
            }
            else if (VehicleTrackingHandler.IsVesselFishing(vessel.VesselType))
            {
                var oilSpill = getOilSpillValueModelled(vessel, riskType, currentConfiguration);
                if (oilSpill > 0)
                    return checkLimitBetween0and8((0.4689 * Math.Log(oilSpill) + 1.666));
                return ignoreValue;
            }
            return ignoreValue;
        }

        /// <summary>
        /// Spill volume per class and accident type. Cargo and fishing use fixed volumes; tankers
        /// scale with dead weight, e.g. dead weight 50,000 gives 1e-7 × 2.5e9 + 0.0327 × 50,000 =
        /// 250 + 1,635 = 1,885 for ship-to-ship collision. The three grounding types share one
        /// volume. Modelled and unmatched types give 0, which the severity methods turn into
        /// ignoreValue.
        /// </summary>
        private static double getOilSpillValue(Vessel vessel, CoastalRiskTypes riskType)
        {
            if (VehicleTrackingHandler.IsVesselCargo(vessel.VesselType))
            {
                switch (riskType)
                {
                    case CoastalRiskTypes.ShipToShipCollision:
                        return 60;

                    case CoastalRiskTypes.PortCollision:
                        return 25;

                    case CoastalRiskTypes.Foundering:
                        return 1300;

                    case CoastalRiskTypes.Grounding:
                    case CoastalRiskTypes.GroundingDuringNavigation:
                    case CoastalRiskTypes.DriftGrounding:
                        return 130;

                    default:
                        return 0;
                }
            }

            // A tanker with dead weight 0 gets volume 0 for every accident type, and therefore
            // ignoreValue, so such tankers produce no risk record.
            if (VehicleTrackingHandler.IsVesselTanker(vessel.VesselType))
            {
                switch (riskType)
                {
                    case CoastalRiskTypes.ShipToShipCollision:
                        return (0.0000001 * Math.Pow(vessel.DeadWeight, 2)) + (0.0327 * vessel.DeadWeight);

                    case CoastalRiskTypes.PortCollision:
                        return (0.00000005 * Math.Pow(vessel.DeadWeight, 2)) + (0.0134 * vessel.DeadWeight);

                    // Foundering takes the whole dead weight as the volume.
                    case CoastalRiskTypes.Foundering:
                        return vessel.DeadWeight;

                    case CoastalRiskTypes.Grounding:
                    case CoastalRiskTypes.GroundingDuringNavigation:
                    case CoastalRiskTypes.DriftGrounding:
                        return (0.0000005 * Math.Pow(vessel.DeadWeight, 2)) + (0.1362 * vessel.DeadWeight);

                    default:
                        return 0;
                }
            }

            if (VehicleTrackingHandler.IsVesselFishing(vessel.VesselType))
            {
                switch (riskType)
                {
                    case CoastalRiskTypes.ShipToShipCollision:
                        return 6;

                    case CoastalRiskTypes.PortCollision:
                        return 3;

                    case CoastalRiskTypes.Foundering:
                        return 12;

                    case CoastalRiskTypes.Grounding:
                    case CoastalRiskTypes.GroundingDuringNavigation:
                    case CoastalRiskTypes.DriftGrounding:
                        return 2;

                    default:
                        return 0;
                }
            }
            return 0;
        }

        /// <summary>
        /// Looks for &lt;WorkingModelRootDirectory&gt;/res/Run1/&lt;MMSI&gt;.tro. When present,
        /// OilSpillHandler reads it, given the non-modelled volume for this accident type as its
        /// second argument, and the result is scaled by LUnitValue. A missing file gives
        /// ignoreValue, which later resets all modelled values of the record.
        /// </summary>
        private static double getOilSpillValueModelled(Vessel vessel, CoastalRiskTypes riskType, Configuration currentConfiguration)
        {
            string lagrangianFile = Path.Combine(currentConfiguration.WorkingModelRootDirectory, "res", "Run1", vessel.MMSI + ".tro");

            if (File.Exists(lagrangianFile))
            {
                return OilSpillHandler.ReadingFileContent(lagrangianFile, getOilSpillValue(vessel, riskType)) * currentConfiguration.LUnitValue;
            }
            return ignoreValue;
        }

        /// <summary>
        /// Yearly frequency for one deep-water accident type. Each case multiplies a configured
        /// constant by band lookups on visibility, wave height and coast distance as listed, then
        /// by the partial factor, and the result by the class factor. Any lookup that misses every
        /// band gives 0 and zeroes that accident type.
        /// </summary>
        private static double calculateRiskForDeepWaters(double partialFactor,
            double vesselSpeed,
            double visibilityFromModel,
            double wavesFromModel,
            VehiclePosition position,
            GeometryCollection coastLine,
            CoastalRiskTypes riskType,
            Vessel.VesselTypes vesselType,
            Configuration currentConfiguration)
        {
            var value = 0.0;
            switch (riskType)
            {
                case CoastalRiskTypes.ShipToShipCollision:
                    // Ship-to-ship uses the visibility table and the wave-height table named for
                    // grounding during navigation.
                    value = currentConfiguration.DeepWaterAccidentFrequencyConstantFactorForCollisionShipToShip *
                        GetValueFromListRelationKeyFromTo(currentConfiguration.CorrectionFactorVisibilityForCollisionShipToShipTableRelation,
                        visibilityFromModel) *
                        GetValueFromListRelationKeyFromTo(currentConfiguration.CorrectionFactorWavesHeightForGroundingDuringNavigationTableRelation,
                        wavesFromModel) *
                        partialFactor;
                    break;

                case CoastalRiskTypes.Foundering:
                    // Foundering leaves out partialFactor: the current and wind tables are not
                    // applied, and only speed × 8,760 hours remains, scaled by the coast-proximity
                    // and foundering wave factors.
                    var distance = position.Geometry.Distance(coastLine) * GPSUtility.CalculateDistanceBetweenGPSCoordinates(position.Longitude, position.Latitude, position.Longitude + 1, position.Latitude);

                    value = currentConfiguration.DeepWaterAccidentFrequencyConstantFactorForFoundering *
                        GetValueFromListRelationKeyFromTo(currentConfiguration.CorrectionFactorCoastProximityTableRelation, distance) *
                        GetValueFromListRelationKeyFromTo(currentConfiguration.CorrectionFactorWavesHeightForFounderingTableRelation,
                        wavesFromModel) *
                        vesselSpeed * 365 * 24;
                    break;

                case CoastalRiskTypes.GroundingDuringNavigation:
                    // Distance to the nearest active location geometry is recomputed in each case,
                    // with the same one-degree scaling as in the shallow-water method.
                    var navigationDistance = position.Geometry.Distance(coastLine) * GPSUtility.CalculateDistanceBetweenGPSCoordinates(position.Longitude, position.Latitude, position.Longitude + 1, position.Latitude);

                    value = currentConfiguration.DeepWaterAccidentFrequencyConstantFactorForGroundingDuringNavigation *
                        GetValueFromListRelationKeyFromTo(currentConfiguration.CorrectionFactorWavesHeightForGroundingDuringNavigationTableRelation,
                        wavesFromModel) *
                        GetValueFromListRelationKeyFromTo(currentConfiguration.CorrectionFactorCoastProximityTableRelation,
                        navigationDistance) *
                        GetValueFromListRelationKeyFromTo(currentConfiguration.CorrectionFactorVisibilityForCollisionShipToShipTableRelation,
                        visibilityFromModel) *
                        partialFactor;
                    break;

                case CoastalRiskTypes.DriftGrounding:
                    var driftDistance = position.Geometry.Distance(coastLine) * GPSUtility.CalculateDistanceBetweenGPSCoordinates(position.Longitude, position.Latitude, position.Longitude + 1, position.Latitude);
                    value = currentConfiguration.DeepWaterAccidentFrequencyConstantFactorForDriftGrounding *
                        GetValueFromListRelationKeyFromTo(
                        currentConfiguration.CorrectionFactorWavesHeightForDriftGroundingTableRelation,
                        wavesFromModel) *
                        GetValueFromListRelationKeyFromTo(currentConfiguration.CorrectionFactorCoastProximityTableRelation,
                        driftDistance) *
                        partialFactor;
                    break;

                default:
                    value = 0;
                    break;
            }
            // An accident type matched by no case gives 0 before the class factor is applied.
            return value * getVesselRiskForDeepWaterByVesselType(riskType, vesselType, currentConfiguration);
        }

        /// <summary>
        /// Only cargo and tanker have deep-water factors; fishing and every other class give 0, so
        /// their deep-water frequencies are all 0.
        /// </summary>
        private static double getVesselRiskForDeepWaterByVesselType(CoastalRiskTypes riskType, Vessel.VesselTypes vesselType, Configuration currentConfiguration)
        {
            if (VehicleTrackingHandler.IsVesselCargo(vesselType))
            {
                switch (riskType)
                {
                    case CoastalRiskTypes.ShipToShipCollision:
                        return currentConfiguration.DeepWaterCorrectionFactorForCargoCollisionShipToShip;

                    case CoastalRiskTypes.Foundering:
                        return currentConfiguration.DeepWaterCorrectionFactorForCargoFoundering;

                    case CoastalRiskTypes.GroundingDuringNavigation:
                        return currentConfiguration.DeepWaterCorrectionFactorForCargoGroundingDuringNavigation;

                    case CoastalRiskTypes.DriftGrounding:
                        return currentConfiguration.DeepWaterCorrectionFactorForCargoDriftGrounding;

                    default:
                        return 0;
                }
            }

            if (VehicleTrackingHandler.IsVesselTanker(vesselType))
            {
                switch (riskType)
                {
                    case CoastalRiskTypes.ShipToShipCollision:
                        return currentConfiguration.DeepWaterCorrectionFactorForTankerCollisionShipToShip;

                    case CoastalRiskTypes.Foundering:
                        return currentConfiguration.DeepWaterCorrectionFactorForTankerFoundering;

                    case CoastalRiskTypes.GroundingDuringNavigation:
                        return currentConfiguration.DeepWaterCorrectionFactorForTankerGroundingDuringNavigation;

                    case CoastalRiskTypes.DriftGrounding:
                        return currentConfiguration.DeepWaterCorrectionFactorForTankerDriftGrounding;

                    default:
                        return 0;
                }
            }
            return 0;
        }

        /// <summary>
        /// Deep-water severity, clamped to 0–8, with its own coefficients. Example: cargo
        /// foundering, V = 1,300, gives 0.3996 × ln 1,300 + 1.9285 ≈ 2.87 + 1.93 = 4.79. Volume 0
        /// or an unmatched class gives ignoreValue.
        /// </summary>
        private static double determineSeverityIndexForDeepWaters(Vessel vessel, CoastalRiskTypes riskType)
        {
            if (VehicleTrackingHandler.IsVesselCargo(vessel.VesselType))
            {
                var oilSpill = getOilSpillValue(vessel, riskType);
                if (oilSpill > 0)
                    return checkLimitBetween0and8((0.3996 * Math.Log(oilSpill) + 1.9285));
                return ignoreValue;
            }
            else if (VehicleTrackingHandler.IsVesselTanker(vessel.VesselType))
            {
                var oilSpill = getOilSpillValue(vessel, riskType);
                if (oilSpill > 0)
                    return checkLimitBetween0and8((0.4037 * Math.Log(oilSpill) + 1.9534));
                return ignoreValue;
            }
            else if (VehicleTrackingHandler.IsVesselFishing(vessel.VesselType))
            {
                var oilSpill = getOilSpillValue(vessel, riskType);
                if (oilSpill > 0)
                    return checkLimitBetween0and8((0.4343 * Math.Log(oilSpill) + 1.301));
                return ignoreValue;
            }
            return ignoreValue;
        }

        /// <summary>
        /// Opens the shallow-water shapefile of the configuration (the current one when none is given) on every
        /// call and tests the position against its first feature only. Any error, including failing to open the
        /// file, gives false, so the vessel is then rated as deep water.
        /// </summary>
        public static bool VesselInThreeMileZone(IGeometry boatPosGeoApi, Configuration configuration = null)
        {
            string shapeFile = (configuration ?? Configuration.CurrentConfiguration).PathToShapeFileShallowWaterFile;
            try
            {
                FeatureDataRow subareas;
                using (ShapeFile shp = new ShapeFile(shapeFile))
                {
                    try
                    {
                        shp.Open();
                    }
                    catch (Exception exception)
                    {
                        ILog logger = LogManager.GetLogger(typeof(CoastalRiskHandler));
                        logger.Error("Coastal Risk: Error opening shapefile: " + shapeFile, exception);
                        return false;
                    }
                    subareas = shp.GetFeature(0);
                    shp.Close();
                }
                if (subareas.Geometry.Contains(boatPosGeoApi))
                    return true;
            }
            catch (Exception exception)
            {
                ILog logger = LogManager.GetLogger(typeof(CoastalRiskHandler));
                logger.Error("### ERROR: Determine if vessel is in 3 mile zone", exception);
                return false;
            }


            return false;
        }

        //just for the service
        public static void DetermineRiskForGeoLocationWithService(DateTime dateTimeToCalculateVesselRisk, bool useLagrangian)
        {
            // Runs location risk in service mode: saving on, vessel risks loaded from the database
            // for the given instant, no progress reporting and no cancellation.
            ILog log = LogManager.GetLogger(typeof(CoastalRiskHandler));
            log.Debug("%% Coastal Risk Calculation: Service Start (Geo Location Risk)");
            IList<VesselGeoLocationRiskView> vesselGeoLocationRiskView;

            Configuration currentConfiguration = Configuration.CurrentConfiguration;
            try
            {
                // Exceptions that escape are logged and swallowed so the calling service keeps
                // running.
                DetermineRiskForGeoLocation(dateTimeToCalculateVesselRisk,
                    true,
                    null,
                    true,
                    currentConfiguration,
                    out vesselGeoLocationRiskView,
                    null,
                    CancellationToken.None);
            }
            catch (Exception e)
            {
                log.Debug("%% Coastal Risk Calculation: Service - Error!\n", e);
            }

            log.Debug("%% Coastal Risk Calculation: Service Finish (Geo Location Risk)");
        }

        /// <summary>
        /// Computes location risk and, when asked and the calculation produced a list, saves one
        /// GeoLocationRisk per location. A failure inside the calculation is logged, leaves the out
        /// list null and skips saving; an exception while saving is not caught here.
        /// </summary>
        public static void DetermineRiskForGeoLocation(DateTime dateTimeToCalculateVesselRisk,
           bool saveDetermineRiskInDatabase,
           IList<VesselRisk> vesselRisks,
           bool executedByService,
           Configuration currentConfiguration,
           out IList<VesselGeoLocationRiskView> vesselGeoLocationRiskView,
           IProgress<Tuple<int, string>> progress, CancellationToken cts)
        {
            ILog log = LogManager.GetLogger(typeof(CoastalRiskHandler));
            log.Debug("Risk Calculation: Geo Location (Start)");

            IList<GeoLocationRiskView> geoLocationRiskViews = null;
            try
            {
                log.Debug("#DEBUG: #In");
                // The per-location views returned here are only used for saving; the per-vessel
                // rows go to the out parameter.
                geoLocationRiskViews = DetermineCoastPollutionNonModelledRisk(
                    dateTimeToCalculateVesselRisk,
                    null,
                    null,
                    vesselRisks,
                    executedByService,
                    currentConfiguration,
                    new Progress<Tuple<int, string>>(),
                    new CancellationToken(),
                    out vesselGeoLocationRiskView);
                log.Debug("#DEBUG: #Out");
            }
            catch (Exception e)
            {
                vesselGeoLocationRiskView = null;
                log.Debug("Risk Calculation: Geo Location Error!\n", e);
            }


            // A null result, from an error, cancellation or missing vessel risks, means nothing is
            // saved.
            if (geoLocationRiskViews != null && saveDetermineRiskInDatabase)
                saveGeoLocationRiskViewInDB(geoLocationRiskViews);

            log.Debug("Risk Calculation: Geo Location (Finish)");
        }

        /// <summary>
        /// Interactive variant for given positions, locations and vessel risks: nothing is saved,
        /// the instant is DateTime.Now, and only the per-vessel rows are returned, not the
        /// per-location views. progress must be non-null, and vesselRisks must be non-null because
        /// executedByService is false and nothing is loaded for it.
        /// </summary>
        public static IList<VesselGeoLocationRiskView> DetermineRiskForGeoLocation(
            IList<VehiclePosition> vehiclePositions,
            IList<GeoLocationView> geoLocationsViews,
            IList<VesselRisk> vesselRisks,
            Configuration currentConfiguration,
            IProgress<Tuple<int, string>> progress, 
            CancellationToken cts)
        {
            ILog log = LogManager.GetLogger(typeof(CoastalRiskHandler));
            log.Debug("Risk Calculation: Geo Location (Start)");
            if (cts.IsCancellationRequested)
            {
                return null;
            }
            // Progress is reported in fixed steps across the chain: 20 here, then 30 and 40 inside
            // the calculation.
            progress.Report(new Tuple<int, string>(20, "Executing"));

            IList<VesselGeoLocationRiskView> vesselGeoLocationRiskView;
            // Returns null when cancellation was seen before or after the calculation, even if the
            // calculation itself completed.
            IList<GeoLocationRiskView> geoLocationRiskViews = DetermineCoastPollutionNonModelledRisk(DateTime.Now,
                vehiclePositions, geoLocationsViews, vesselRisks, false, currentConfiguration, progress, cts,
                out vesselGeoLocationRiskView);
            if (cts.IsCancellationRequested)
            {
                return null;
            }
            log.Debug("Risk Calculation: Geo Location (Finish)");

            return vesselGeoLocationRiskView;
        }



        /// <summary>
        /// Gathers the locations and their indexes, makes sure vessel risks are available, then
        /// hands over to determineGeoLocationRisk. Locations come from a configured KML file or
        /// from the database, and only the index list is passed on, each index carrying its
        /// location. In service mode missing vessel risks are loaded from the database; outside it,
        /// cancellation is checked instead.
        /// </summary>
        public static IList<GeoLocationRiskView> DetermineCoastPollutionNonModelledRisk(DateTime dateTimeToCalculateVesselRisk,
            IList<VehiclePosition> vehiclePositions,
            IList<GeoLocationView> geoLocationsViews,
            IList<VesselRisk> vesselRisks,
            bool executedByService, Configuration config,
            IProgress<Tuple<int, string>> progress,
            CancellationToken cts,
            out IList<VesselGeoLocationRiskView> vesselGeoLocationRiskView
            )
        {
            ILog log = LogManager.GetLogger(typeof(CoastalRiskHandler));

            log.Debug("Risk Calculation (Coast Pollution Non-Modelled): Vessel (Start)");

            IList<GeoLocation> geoLocations = new List<GeoLocation>();
            IList<GeoLocationIndexes> geoLocationIndexes = new List<GeoLocationIndexes>();

            log.Debug("#DEBUG: #1");
            // Cancellation is honoured only outside service mode; the service path passes a token
            // that never cancels.
            if (!executedByService && cts.IsCancellationRequested)
            {
                vesselGeoLocationRiskView = null;
                log.Debug("Risk Calculation (Coast Pollution Non-Modelled): cancelled #1");
                return null;
            }
            log.Debug("#DEBUG: #1a");
            if (config == null)
                config = Configuration.CurrentConfiguration;

            log.Debug("#DEBUG: #1b");
            // With a usable KML file, no selected location or several selected locations means
            // every KML placemark is rated as a new active location with one index set stamped
            // now, and nothing is written to the database here. Exactly one selected location
            // loads the stored active locations and only that location's indexes.
            if (!String.IsNullOrEmpty(config.PathToFileKml) && File.Exists(config.PathToFileKml))
            {
                if (geoLocationsViews == null || geoLocationsViews.Count != 1)
                {
                    var kmlParserViews = KMLHandler.ParseKMLfile(config.PathToFileKml);
                    geoLocations = new List<GeoLocation>();
                    geoLocationIndexes = new List<GeoLocationIndexes>();
                    DateTime now = DateTime.Now;
                    foreach (KMLParserView kmlParserView in kmlParserViews)
                    {
                        var geoLocation = new GeoLocation(kmlParserView.Name, kmlParserView.Description, kmlParserView.Geometry);
                        GeoLocationIndexes indexes = new GeoLocationIndexes(
                            now,
                            kmlParserView.EnvironmentalIndex,
                            kmlParserView.SocioEconomicIndex,
                            kmlParserView.EcologicalIndex);
                        geoLocation.AddIndex(indexes);
                        geoLocation.Active = true;
                        geoLocations.Add(geoLocation);
                        geoLocationIndexes.Add(indexes);
                    }
                    log.Debug("#DEBUG: #1c");
                }
                else
                {
                    log.Debug("#DEBUG: #1d");
                    using (ISessionScope sessionScope = BDManagerBaseClass.GetInstance().NewISessionScope())
                    {
                        var coastalRiskDal = new CoastalRiskDAL(sessionScope);
                        geoLocations = coastalRiskDal.GeoLocation.GetAllActiveGeoLocation();
                        // Indexes are filtered by the ID of the single selected view; the
                        // locations list holds every active location but is not passed on.
                        geoLocationIndexes = coastalRiskDal.GeoLocationIndexes.GetAllActiveGeoLocation().Where(x => x.GeoLocation.ID == geoLocationsViews[0].ID).ToList();
                    }
                }
                log.Debug("#DEBUG: #1f");
            }
            else
            {
                log.Debug("#DEBUG: #1g");
                // geoLocations is still the empty list created above, so this test is true and the
                // database is always used when no KML file is configured; the
                // geoLocationsViews.Count term is never evaluated, so a null list cannot throw
                // here.
                if (geoLocations.Count == 0 || geoLocationIndexes.Count == 0 || geoLocationsViews.Count == 0)
                {
                    using (ISessionScope sessionScope = BDManagerBaseClass.GetInstance().NewISessionScope())
                    {
                        var coastalRiskDal = new CoastalRiskDAL(sessionScope);
                        geoLocations = coastalRiskDal.GeoLocation.GetAllActiveGeoLocation();
                        geoLocationIndexes = coastalRiskDal.GeoLocationIndexes.GetAllActiveGeoLocation();
                    }
                }
            }


            log.Debug("#DEBUG: #2");
            // Unlike the report further down, this call has no null check, so progress must be set
            // on every path that gets this far.
            progress.Report(new Tuple<int, string>(30, "Executing"));
            log.Debug("#DEBUG: #3");
            IList<GeoLocationIndexes> vesselRiskGeoLocationIndexes;
            if (executedByService)
            {
                if (vesselRisks == null)
                {
                    // The locations returned overwrite geoLocations and the indexes go to
                    // vesselRiskGeoLocationIndexes; the index list handed on below is still the
                    // one built above.
                    vesselRisks = GetVesselRiskToDetermineCoastPollutionNonModelledRisk(
                        dateTimeToCalculateVesselRisk,
                        vehiclePositions,
                        geoLocationsViews,
                        config,
                        out geoLocations,
                        out vesselRiskGeoLocationIndexes);
                    if (vesselRisks == null || vesselRisks.Count == 0)
                    {
                        if (vesselRisks == null)
                        {
                            log.Debug("Risk Calculation (Coast Pollution Non-Modelled): Vessel Risk is null. [End]");
                        }
                        else
                        {
                            log.Debug("Risk Calculation (Coast Pollution Non-Modelled): Vessel Risk Count is 0. [End]");
                        }
                        vesselGeoLocationRiskView = null;
                        return null;
                    }
                }
            }
            else if (cts.IsCancellationRequested)
            {
                vesselGeoLocationRiskView = null;
                return null;

            }
            if (progress != null)
                progress.Report(new Tuple<int, string>(40, "Executing"));

            // vesselRisks must be non-null here, since determineGeoLocationRisk enumerates it
            // straight away.
            return determineGeoLocationRisk(geoLocationIndexes, vesselRisks,
                config, progress, cts, out vesselGeoLocationRiskView);
        }

        /// <summary>
        /// Finds the stored vessel risks to rate and loads locations and indexes alongside. No
        /// positions and no locations selects the risks stored for the instant, provided vehicles
        /// were seen in the back window; positions only selects their stored risks with all active
        /// locations and indexes; positions and locations selects the same risks with indexes for
        /// just the given locations.
        /// </summary>
        public static IList<VesselRisk> GetVesselRiskToDetermineCoastPollutionNonModelledRisk(DateTime dateTimeToCalculateVesselRisk,
            IList<VehiclePosition> vehiclePositions,
            IList<GeoLocationView> geoLocationsViews,
            Configuration currentConfiguration,
            out IList<GeoLocation> geoLocations,
            out IList<GeoLocationIndexes> geoLocationIndexes)
        {
            IList<VesselRisk> vesselRisks = new List<VesselRisk>();
            geoLocations = new List<GeoLocation>();
            geoLocationIndexes = new List<GeoLocationIndexes>();

            // vesselRisks was just created empty, so this branch depends only on both lists being
            // null.
            if (geoLocationsViews == null && vehiclePositions == null && vesselRisks.Count == 0)
            {
                using (ISessionScope sessionScope = BDManagerBaseClass.GetInstance().NewISessionScope())
                {
                    var coastalRiskDal = new CoastalRiskDAL(sessionScope);

                    var vehiclesAtInstantView = new VehiclesAtInstantView(dateTimeToCalculateVesselRisk, new TimeSpan(0, Convert.ToInt32(currentConfiguration.VesselBackWindowMinutes), 0));
                    // Returns null, not an empty list, when no vehicles are in the window; the
                    // caller treats null and an empty list alike and stops.
                    if (vehiclesAtInstantView.VehiclesPositions.Count == 0)
                    {
                        ILog log = LogManager.GetLogger(typeof(CoastalRiskHandler));
                        log.Debug("Risk Calculation (Coast Pollution Non-Modelled): No Vessels found. [End]");
                        return null;
                    }

                    vesselRisks = coastalRiskDal.VesselRisk.GetByDateTime(dateTimeToCalculateVesselRisk);
                    geoLocations = coastalRiskDal.GeoLocation.GetAllActiveGeoLocation();
                    geoLocationIndexes = coastalRiskDal.GeoLocationIndexes.GetAllActiveGeoLocation();
                    return vesselRisks;
                }
            }

            // vehiclePositions must be non-null and non-empty from here on, since Min and Max
            // throw on an empty sequence.
            if (geoLocationsViews == null)
            {
                using (ISessionScope sessionScope = BDManagerBaseClass.GetInstance().NewISessionScope())
                {
                    var coastalRiskDal = new CoastalRiskDAL(sessionScope);
                    geoLocations = coastalRiskDal.GeoLocation.GetAllActiveGeoLocation();
                    geoLocationIndexes = coastalRiskDal.GeoLocationIndexes.GetAllActiveGeoLocation();

                    // The query fetches by ID range, which can include positions between the
                    // smallest and largest ID that are not in the list; the Contains filter keeps
                    // only the listed ones.
                    var vesselRiskDatabase = coastalRiskDal.VesselRisk.GetVesselRisksByVehiclePosition(vehiclePositions.Min(p => p.ID), vehiclePositions.Max(p => p.ID));
                    var vehiclePosId = vehiclePositions.Select(p => p.ID).ToList();
                    foreach (var risk in vesselRiskDatabase)
                    {
                        VesselRisk vesselRisk = risk;
                        if (vehiclePosId.Contains(vesselRisk.VehiclePosition.ID))
                        {
                            vesselRisks.Add(vesselRisk);
                        }
                    }
                    return vesselRisks;
                }
            }
            else
            {
                using (ISessionScope sessionScope = BDManagerBaseClass.GetInstance().NewISessionScope())
                {
                    var coastalRiskDal = new CoastalRiskDAL(sessionScope);
                    var vesselRiskDatabase = coastalRiskDal.VesselRisk.GetVesselRisksByVehiclePosition(vehiclePositions.Min(p => p.ID), vehiclePositions.Max(p => p.ID));
                    var vehiclePosId = vehiclePositions.Select(p => p.ID).ToList();
                    foreach (var risk in vesselRiskDatabase)
                    {
                        VesselRisk vesselRisk = risk;
                        if (vehiclePosId.Contains(vesselRisk.VehiclePosition.ID))
                        {
                            vesselRisks.Add(vesselRisk);
                        }
                    }
                    // Every active index set is loaded once and then filtered in memory per
                    // selected location.
                    var allGeoLocationIndexes = coastalRiskDal.GeoLocationIndexes.GetAllActiveGeoLocation();
                    var geoId = new List<Int64>();
                    foreach (GeoLocationView geo in geoLocationsViews)
                    {
                        if (!geoId.Contains(geo.ID))
                        {
                            geoId.Add(geo.ID);
                            // Duplicate views are skipped by ID. SingleOrDefault throws if a
                            // location has more than one active index set, and adds null if it has
                            // none; geoLocations stays empty in this branch.
                            GeoLocationIndexes indexes = allGeoLocationIndexes.Where(g => g.GeoLocation.ID == geo.ID).SingleOrDefault();
                            geoLocationIndexes.Add(indexes);
                        }
                    }
                    return vesselRisks;
                }
            }
        }

        /// <summary>
        /// Saves one GeoLocationRisk per view inside a single session scope, first saving any
        /// location whose name is not among the active stored ones.
        /// </summary>
        private static void saveGeoLocationRiskViewInDB(IList<GeoLocationRiskView> geoLocationRiskViews)
        {

            ILog log = LogManager.GetLogger(typeof(CoastalRiskHandler));

            using (ISessionScope sessionScope = BDManagerBaseClass.GetInstance().NewISessionScope())
            {
                var coastalRiskDal = new CoastalRiskDAL(sessionScope);
                var geolocations = coastalRiskDal.GeoLocation.GetAllActiveGeoLocation();
                log.Info("Saving GeoLocation Risk: Start");

                foreach (GeoLocationRiskView view in geoLocationRiskViews)
                {
                    // Locations are matched by Name only, against active locations; two views with
                    // the same unknown name each go through the save below.
                    GeoLocation gl = geolocations.Where(g => view.GeoLocation.Name == g.Name).FirstOrDefault();

                    if (gl == null)
                    {
                        //save GeoLocation
                        log.Info("Saving GeoLocation Risk: NEW GEOLOCATION SAVED!!");
                        // SaveOrUpdate stores the view's own location object, which the risk row
                        // below then references.
                        sessionScope.SaveOrUpdate(view.GeoLocation);
                        log.Info("Saving GeoLocation Risk: GeoLocation saved with success: " + view.GeoLocation);
                    }

                    // The view's location is replaced by the stored one of the same name; a location
                    // that was just saved keeps its own.
                    if (gl != null) view.GeoLocation = gl;
                    // One row per view, carrying the view's timestamp and both the non-modelled
                    // and modelled values; modelled fields hold whatever the view was given, 0
                    // when Lagrangian risk was off.
                    sessionScope.Save(new GeoLocationRisk(
                        view.DateTimeOfRisk,
                        view.GeoLocation,
                        view.GeoLocationIntegratedRiskNonModelled,
                        view.GeoRiskCollisionShipToShipNonModelled,
                        view.GeoRiskPortCollisionNonModelled,
                        view.GeoRiskGroundingNonModelled,
                        view.GeoRiskDriftGroundingNonModelled,
                        view.GeoRiskFounderingNonModelled,
                        view.GeoRiskGroundingDuringNavigationNonModelled,
                        view.GeoLocationIntegratedRiskModelled,
                        view.GeoRiskCollisionShipToShipModelled,
                        view.GeoRiskPortCollisionModelled,
                        view.GeoRiskGroundingModelled,
                        view.GeoRiskDriftGroundingModelled,
                        view.GeoRiskFounderingModelled,
                        view.GeoRiskGroundingDuringNavigationModelled));
                }
                log.Info("Saving GeoLocation Risk: End [Saved: " + geoLocationRiskViews.Count + "]");
            }
        }

        /// <summary>
        /// For each location index set, rates every vessel risk against that location, keeps
        /// per-vessel rows whose integrated risk exceeds MinVesselGeoLocationRisk, and summarises
        /// the location by a configured percentile of those rows. Returns one view per index set
        /// and fills the out list with the per-vessel rows; cancellation returns null for both.
        /// </summary>
        private static IList<GeoLocationRiskView> determineGeoLocationRisk(IList<GeoLocationIndexes> geoLocationIndexes,
            IList<VesselRisk> vesselRisks,
            Configuration currentConfiguration, IProgress<Tuple<int, string>> progress, CancellationToken cts,
            out IList<VesselGeoLocationRiskView> vesselGeoLocationRiskView)
        {
            ILog log = LogManager.GetLogger(typeof(CoastalRiskHandler));

            log.Debug("Coastal Risk Calculation: determine GeoLocation Risk - In");

            if (currentConfiguration == null)
            {
                currentConfiguration = Configuration.CurrentConfiguration;
            }

            if (cts.IsCancellationRequested)
            {
                vesselGeoLocationRiskView = null;
                return null;
            }

            IList<Vessel> vessels = new List<Vessel>();

            // Only when some risk has been persisted (ID not 0) are vessels reloaded, by rereading
            // every risk by its ID and loading each vehicle once per vehicle ID into the vessels
            // cache.
            if (vesselRisks.FirstOrDefault(v=>v.ID != 0) != null)
            {
                using (ISessionScope sessionScope = BDManagerBaseClass.GetInstance().NewISessionScope(false))
                {
                    var VehicleDal = new VehicleTrackingDAL(sessionScope);
                    var coastalRiskDal = new CoastalRiskDAL(sessionScope);

                    foreach (var riskMapWindow in vesselRisks)
                    {
                        var vr = coastalRiskDal.VesselRisk.GetByID(riskMapWindow.ID);
                        // The cache is searched before each load, so a vessel with several risks
                        // is fetched only once.
                        var v = vessels.FirstOrDefault(vs => vs.ID == vr.VehiclePosition.Vehicle.ID);
                        if (v == null)
                        {
                            v = VehicleDal.Vessel.GetByID(vr.VehiclePosition.Vehicle.ID);
                            vessels.Add(v);
                        }
                    }
                }
            }
            
            // The out list is created here, after the early cancellation exits, so those exits
            // leave it null.
            IList<GeoLocationRiskView> geoLocationsRisksViews = new List<GeoLocationRiskView>();
            vesselGeoLocationRiskView = new List<VesselGeoLocationRiskView>();

            if (cts.IsCancellationRequested)
            {
                vesselGeoLocationRiskView = null;
                return null;
            }
            foreach (GeoLocationIndexes geoLocationIndex in geoLocationIndexes)
            {
                // time starts as now and is overwritten by each risk, so the location view carries
                // the last risk's DateTimeOfRisk, or now when there are no risks.
                var time = DateTime.Now;
                // The environmental index is the ad-hoc term added to every score below, alongside
                // the socio-economic index.
                var adHocIndex = geoLocationIndex.EnvironmentalIndex;
                var socioEconomicIndex = geoLocationIndex.SocioEconomicIndex;
                var ecologicalIndex = geoLocationIndex.EcologicalIndex;
                var geoLocation = geoLocationIndex.GeoLocation;

                // Score samples for this location: g_ih lists hold non-modelled values, g_ihm
                // lists modelled ones, one list per accident type plus the integrated score; each
                // list becomes one percentile.
                List<Object>
                    g_ih_collision_ship_to_ship = new List<Object>(),
                    g_ih_port_collision = new List<Object>(),
                    g_ih_grounding = new List<Object>(),
                    g_ih_drift_grounding = new List<Object>(),
                    g_ih_foundering = new List<Object>(),
                    g_ih_grounding_during_nav = new List<Object>(),
                    g_ih_integrated = new List<Object>(),
                    g_ihm_collision_ship_to_ship = new List<Object>(),
                    g_ihm_port_collision = new List<Object>(),
                    g_ihm_grounding = new List<Object>(),
                    g_ihm_drift_grounding = new List<Object>(),
                    g_ihm_foundering = new List<Object>(),
                    g_ihm_grounding_during_nav = new List<Object>(),
                    g_ihm_integrated = new List<Object>();

                foreach (VesselRisk risk in vesselRisks)
                {
                    VehiclePosition position = risk.VehiclePosition;
                    // Vessels come from the cache when it was filled; only when the cache is empty
                    // does the code fall back to casting the position's vehicle, which must then
                    // be a Vessel.
                    Vessel vessel = vessels.FirstOrDefault(v => v.ID == risk.VehiclePosition.Vehicle.ID);
                    if (vessel == null && vessels.Count == 0)
                    {
                        vessel = (Vessel)risk.VehiclePosition.Vehicle;
                    }
                    time = risk.DateTimeOfRisk;
                    // Distance correction for this vessel and location; it grows with the vessel's
                    // distance from the location's centroid.
                    Double correctionFactorCoeficiente = determineCorrectionFactorCoeficiente(risk, geoLocation, currentConfiguration, vessel);
                    // Rebuilds the yearly frequencies from the stored frequency indexes, since the
                    // record keeps indexes for the geo scores.
                    Double sumOfProbabilty = determineSummedOfProbability(risk);
                    var geoRiskCollisionShipToShipNonModelled = 0.0;
                    var geoRiskPortCollisionNonModelled = 0.0;
                    var geoRiskGroundingNonModelled = 0.0;
                    var geoRiskFounderingNonModelled = 0.0;
                    var geoRiskGroundingDuringNavigationNonModelled = 0.0;
                    var geoRiskDriftGroundingNonModelled = 0.0;
                    var geoRiskCollisionShipToShipModelled = 0.0;
                    var geoRiskPortCollisionModelled = 0.0;
                    var geoRiskGroundingModelled = 0.0;
                    var geoRiskFounderingModelled = 0.0;
                    var geoRiskGroundingDuringNavigationModelled = 0.0;
                    var geoRiskDriftGroundingModelled = 0.0;

                    // Non-modelled score = frequency index + environmental + socio-economic +
                    // severity − correction, floored at 0. Example: 3 + 2 + 1 + 4 − 1.5 = 8.5. It
                    // is computed when both the index and the non-modelled severity are non-zero,
                    // or when a modelled severity exists.
                    if ((risk.FrequencyIndexCollisionShipToShip != 0 && risk.SeverityIndexCollisionShipToShipNonModelled != 0) || risk.SeverityIndexCollisionShipToShipModelled != 0)
                    {
                        geoRiskCollisionShipToShipNonModelled = Math.Max(0, (risk.FrequencyIndexCollisionShipToShip + adHocIndex + socioEconomicIndex + risk.SeverityIndexCollisionShipToShipNonModelled - correctionFactorCoeficiente));
                        if (currentConfiguration.DetermineRiskUsingLagrangian)
                        {
                            // The modelled score leaves out the distance correction, so for the
                            // same indexes it is never lower than the non-modelled one.
                            geoRiskCollisionShipToShipModelled = Math.Max(0, (risk.FrequencyIndexCollisionShipToShip + adHocIndex + socioEconomicIndex + risk.SeverityIndexCollisionShipToShipModelled));
                        }
                    }

                    if ((risk.FrequencyIndexPortCollision != 0 && risk.SeverityIndexPortCollisionNonModelled != 0) || risk.SeverityIndexPortCollisionModelled != 0)
                    {
                        geoRiskPortCollisionNonModelled = Math.Max(0, (risk.FrequencyIndexPortCollision + adHocIndex + socioEconomicIndex + risk.SeverityIndexPortCollisionNonModelled - correctionFactorCoeficiente));
                        if (currentConfiguration.DetermineRiskUsingLagrangian)
                        {
                            geoRiskPortCollisionModelled = Math.Max(0, (risk.FrequencyIndexPortCollision + adHocIndex + socioEconomicIndex + risk.SeverityIndexPortCollisionModelled));
                        }
                    }

                    if ((risk.FrequencyIndexGrounding != 0 && risk.SeverityIndexGroundingNonModelled != 0) || risk.SeverityIndexGroundingModelled != 0)
                    {
                        geoRiskGroundingNonModelled = Math.Max(0, (risk.FrequencyIndexGrounding + adHocIndex + socioEconomicIndex + risk.SeverityIndexGroundingNonModelled - correctionFactorCoeficiente));
                        if (currentConfiguration.DetermineRiskUsingLagrangian)
                        {
                            geoRiskGroundingModelled = Math.Max(0, (risk.FrequencyIndexGrounding + adHocIndex + socioEconomicIndex + risk.SeverityIndexGroundingModelled));
                        }
                    }

                    if ((risk.FrequencyIndexFoundering != 0 && risk.SeverityIndexFounderingNonModelled != 0) || risk.SeverityIndexFounderingModelled != 0)
                    {
                        geoRiskFounderingNonModelled = Math.Max(0, (risk.FrequencyIndexFoundering + adHocIndex + socioEconomicIndex + risk.SeverityIndexFounderingNonModelled - correctionFactorCoeficiente));
                        if (currentConfiguration.DetermineRiskUsingLagrangian)
                        {
                            geoRiskFounderingModelled = Math.Max(0, (risk.FrequencyIndexFoundering + adHocIndex + socioEconomicIndex + risk.SeverityIndexFounderingModelled));
                        }
                    }
                    
                    if ((risk.FrequencyIndexGroundingDuringNavigation != 0 && risk.SeverityIndexGroundingDuringNavigationNonModelled != 0) || risk.SeverityIndexGroundingDuringNavigationModelled != 0)
                    {
                        geoRiskGroundingDuringNavigationNonModelled = Math.Max(0, (risk.FrequencyIndexGroundingDuringNavigation + adHocIndex + socioEconomicIndex + risk.SeverityIndexGroundingDuringNavigationNonModelled - correctionFactorCoeficiente));
                        if (currentConfiguration.DetermineRiskUsingLagrangian)
                        {
                            geoRiskGroundingDuringNavigationModelled = Math.Max(0, (risk.FrequencyIndexGroundingDuringNavigation + adHocIndex + socioEconomicIndex + risk.SeverityIndexGroundingDuringNavigationModelled));
                        }
                    }

                    if ((risk.FrequencyIndexDriftGrounding != 0 && risk.SeverityIndexDriftGroundingNonModelled != 0) || risk.SeverityIndexDriftGroundingModelled != 0)
                    {
                        geoRiskDriftGroundingNonModelled = Math.Max(0, (risk.FrequencyIndexDriftGrounding + adHocIndex + socioEconomicIndex + risk.SeverityIndexDriftGroundingNonModelled - correctionFactorCoeficiente));
                        if (currentConfiguration.DetermineRiskUsingLagrangian)
                        {
                            geoRiskDriftGroundingModelled = Math.Max(0, (risk.FrequencyIndexDriftGrounding + adHocIndex + socioEconomicIndex + risk.SeverityIndexDriftGroundingModelled));
                        }
                    }

                    //#Determinate Vessel Geo Location Risk Integrated
                    Double severityRisk = getSeverityIndexRiskByVessel(risk, false);
                    // Weighted severities for the integrated score; with zero weights they return
                    // 0, which skips the integrated score below.
                    Double severityRiskModelled = getSeverityIndexRiskByVessel(risk, true);
                    Double geo_loc_integrated_risk = 0;
                    Double geo_loc_integrated_risk_modelled = 0;

                    // Integrated score = index of the summed frequencies + environmental +
                    // socio-economic − correction + weighted severity, floored at 0. A zero
                    // frequency index or zero weighted severity leaves it 0. Example: 3 + 2 + 1 −
                    // 2 + 4.89 = 8.89.
                    if (determineProbabilityIndexValue(sumOfProbabilty) != 0)
                    {
                        if (severityRisk != 0)
                        {
                            geo_loc_integrated_risk = Math.Max(0, (determineProbabilityIndexValue(sumOfProbabilty) + adHocIndex + socioEconomicIndex - correctionFactorCoeficiente + severityRisk));
                        }
                        else
                        {
                            geo_loc_integrated_risk = 0;
                        }
                        if (currentConfiguration.DetermineRiskUsingLagrangian)
                        {
                            if (severityRiskModelled != 0)
                            {
                                geo_loc_integrated_risk_modelled = Math.Max(0, determineProbabilityIndexValue(sumOfProbabilty) + adHocIndex + socioEconomicIndex + severityRiskModelled);
                            }
                            else
                            {
                                geo_loc_integrated_risk_modelled = 0;
                            }
                        }
                    }

                    // The threshold is strict: a row is kept when either integrated score is above
                    // MinVesselGeoLocationRisk. Only kept rows feed the percentile lists, so
                    // vessels below it do not count towards the location.
                    if (geo_loc_integrated_risk > currentConfiguration.MinVesselGeoLocationRisk ||
                        geo_loc_integrated_risk_modelled > currentConfiguration.MinVesselGeoLocationRisk)
                    {
                        vesselGeoLocationRiskView.Add(new VesselGeoLocationRiskView(geoLocation,
                            geoRiskCollisionShipToShipNonModelled,
                            geoRiskPortCollisionNonModelled,
                            geoRiskGroundingNonModelled,
                            geoRiskDriftGroundingNonModelled,
                            geoRiskFounderingNonModelled,
                            geoRiskGroundingDuringNavigationNonModelled,
                            geo_loc_integrated_risk,
                            correctionFactorCoeficiente,
                            position,
                            risk.DateTimeOfRisk,
                            vessel.UniqueIdentification,
                            risk.IntegratedRiskValueNonModelled,
                            geoRiskCollisionShipToShipModelled,
                            geoRiskPortCollisionModelled,
                            geoRiskGroundingModelled,
                            geoRiskDriftGroundingModelled,
                            geoRiskFounderingModelled,
                            geoRiskGroundingDuringNavigationModelled,
                            geo_loc_integrated_risk_modelled
                            ));
                        // The values come from Math.Max(0, …) or stay 0, so these tests drop only
                        // NaN; each kept row otherwise adds one sample to every list.
                        if (geoRiskCollisionShipToShipNonModelled >= 0) g_ih_collision_ship_to_ship.Add(geoRiskCollisionShipToShipNonModelled);
                        if (geoRiskPortCollisionNonModelled >= 0) g_ih_port_collision.Add(geoRiskPortCollisionNonModelled);
                        if (geoRiskGroundingNonModelled >= 0) g_ih_grounding.Add(geoRiskGroundingNonModelled);
                        if (geoRiskDriftGroundingNonModelled >= 0) g_ih_drift_grounding.Add(geoRiskDriftGroundingNonModelled);
                        if (geoRiskFounderingNonModelled >= 0) g_ih_foundering.Add(geoRiskFounderingNonModelled);
                        if (geoRiskGroundingDuringNavigationNonModelled >= 0) g_ih_grounding_during_nav.Add(geoRiskGroundingDuringNavigationNonModelled);
                        if (geo_loc_integrated_risk >= 0) g_ih_integrated.Add(geo_loc_integrated_risk);
                        if (currentConfiguration.DetermineRiskUsingLagrangian)
                        {
                            if (geoRiskCollisionShipToShipModelled >= 0) g_ihm_collision_ship_to_ship.Add(geoRiskCollisionShipToShipModelled);
                            if (geoRiskPortCollisionModelled >= 0) g_ihm_port_collision.Add(geoRiskPortCollisionModelled);
                            if (geoRiskGroundingModelled >= 0) g_ihm_grounding.Add(geoRiskGroundingModelled);
                            if (geoRiskDriftGroundingModelled >= 0) g_ihm_drift_grounding.Add(geoRiskDriftGroundingModelled);
                            if (geoRiskFounderingModelled >= 0) g_ihm_foundering.Add(geoRiskFounderingModelled);
                            if (geoRiskGroundingDuringNavigationModelled >= 0) g_ihm_grounding_during_nav.Add(geoRiskGroundingDuringNavigationModelled);
                            if (geo_loc_integrated_risk_modelled >= 0) g_ihm_integrated.Add(geo_loc_integrated_risk_modelled);
                        }
                    }
                    if (cts.IsCancellationRequested)
                    {
                        vesselGeoLocationRiskView = null;
                        return null;
                    }
                }

                // Each list is reduced to one value by getPercentile; an empty list gives 0.
                var geoCollShipToShip = getPercentile(g_ih_collision_ship_to_ship, currentConfiguration);
                var geoPortColl = getPercentile(g_ih_port_collision, currentConfiguration);
                var geoGrnd = getPercentile(g_ih_grounding, currentConfiguration);
                var geoDriftGrnd = getPercentile(g_ih_drift_grounding, currentConfiguration);
                var geoFoundr = getPercentile(g_ih_foundering, currentConfiguration);
                var geoGrndNav = getPercentile(g_ih_grounding_during_nav, currentConfiguration);
                var geoIntgr = getPercentile(g_ih_integrated, currentConfiguration);

                // Stays 0 when Lagrangian risk is off, and is then written as the modelled
                // location total of every row below.
                var geoMod = 0.0;

                GeoLocationRiskView view = new GeoLocationRiskView(
                    time,
                    geoLocation,
                    geoIntgr,
                    geoCollShipToShip,
                    geoPortColl,
                    geoGrnd,
                    geoDriftGrnd,
                    geoFoundr,
                    geoGrndNav);

                // Modelled percentiles are set on the view only with Lagrangian risk on; otherwise
                // the view keeps whatever its constructor leaves in those fields.
                if (currentConfiguration.DetermineRiskUsingLagrangian)
                {
                    view.GeoRiskCollisionShipToShipModelled = getPercentile(g_ihm_collision_ship_to_ship, currentConfiguration);
                    view.GeoRiskPortCollisionModelled = getPercentile(g_ihm_port_collision, currentConfiguration);
                    view.GeoRiskGroundingModelled = getPercentile(g_ihm_grounding, currentConfiguration);
                    view.GeoRiskDriftGroundingModelled = getPercentile(g_ihm_drift_grounding, currentConfiguration);
                    view.GeoRiskFounderingModelled = getPercentile(g_ihm_foundering, currentConfiguration);
                    view.GeoRiskGroundingDuringNavigationModelled = getPercentile(g_ihm_grounding_during_nav, currentConfiguration);
                    geoMod = getPercentile(g_ihm_integrated, currentConfiguration);
                    view.GeoLocationIntegratedRiskModelled = geoMod;
                }

                if (cts.IsCancellationRequested)
                {
                    vesselGeoLocationRiskView = null;
                    return null;
                }

                // Rows for this location, matched with == on the location object, are stamped with
                // the location totals; rows for other locations are untouched.
                var locationRows = vesselGeoLocationRiskView.Where(v => v.GeoLocation == geoLocation).ToList();
                foreach (VesselGeoLocationRiskView row in locationRows)
                {
                    row.GeoLocationSumOfIntegratedRiskNonModelled = geoIntgr;
                    row.GeoLocationSumOfIntegratedRiskModelled = geoMod;
                }

                geoLocationsRisksViews.Add(view);
            }

            log.Debug("Coastal Risk Calculation: determine GeoLocation Risk - OUT with #geo location risks:" + (geoLocationsRisksViews.Count));
            return geoLocationsRisksViews;
        }

        /// <summary>
        /// Distance from the vessel position to the location's centroid, divided by 1852, times a
        /// per-class factor. Example: a distance of 18,520 gives 10, and a factor of 0.2 gives a
        /// correction of 2. A class outside cargo, tanker and fishing gets no correction.
        /// </summary>
        private static Double determineCorrectionFactorCoeficiente(VesselRisk risk, GeoLocation geoLocation, Configuration currentConfiguration, Vessel vessel)
        {
            Double distance = GPSUtility.CalculateDistanceBetweenGPSCoordinates(risk.VehiclePosition.GeoPosition, geoLocation.Geometry.Centroid) / 1852;

            if (VehicleTrackingHandler.IsVesselCargo(vessel.VesselType))
                return currentConfiguration.CorrectionFactorSpillSiteForCargo * distance;

            if (VehicleTrackingHandler.IsVesselTanker(vessel.VesselType))
                return currentConfiguration.CorrectionFactorSpillSiteForTanker * distance;

            if (VehicleTrackingHandler.IsVesselFishing(vessel.VesselType))
                return currentConfiguration.CorrectionFactorSpillSiteForFishing * distance;

            return 0;
        }

        /// <summary>
        /// Rebuilds yearly frequencies from the stored frequency indexes with 10^(index - 6), which
        /// inverts determineProbabilityIndexValue. Values clamped at 0 or 8 do not round-trip: an
        /// index of 0 comes back as 1e-6, never as 0. ShallowWater positions sum three accident types and
        /// DeepWater positions sum four; any other position type gives 0, and then
        /// determineProbabilityIndexValue gives index 0.
        /// </summary>
        private static Double determineSummedOfProbability(VesselRisk risk)
        {
            Double probability;

            if (risk.VesselPositionType == VesselRisk.VesselPositionTypes.ShallowWater)
            {
                probability = Math.Pow(10, risk.FrequencyIndexCollisionShipToShip - 6);
                var probability1 = Math.Pow(10, risk.FrequencyIndexPortCollision - 6);
                var probability2 = Math.Pow(10, risk.FrequencyIndexGrounding - 6);

                return probability + probability1 + probability2;

            }
            else if (risk.VesselPositionType == VesselRisk.VesselPositionTypes.DeepWater)
            {
                probability = Math.Pow(10, risk.FrequencyIndexCollisionShipToShip - 6);
                var probability1 = Math.Pow(10, risk.FrequencyIndexFoundering - 6);
                var probability2 = Math.Pow(10, risk.FrequencyIndexGroundingDuringNavigation - 6);
                var probability3 = Math.Pow(10, risk.FrequencyIndexDriftGrounding - 6);

                return probability + probability1 + probability2 + probability3;
            }
            return 0;
        }

        /// <summary>
        /// Frequency-weighted mean of the per-type severity indexes, with weights rebuilt from the
        /// stored frequency indexes. Any position type other than ShallowWater uses the four deep-water
        /// types. A zero weight sum returns 0, and the caller reads 0 as "no severity".
        /// </summary>
        private static Double getSeverityIndexRiskByVessel(VesselRisk risk, bool useModelledValues)
        {
            Double probabilityCollisionShipToShip = 0;
            Double probabilityPortCollision = 0;
            Double probabilityFoundering = 0;
            Double probabilityGrounding = 0;
            Double probabilityGroundingDuringNavigation = 0;
            Double probabilityDriftGrounding = 0;
            Double sumOfProbabilities = 0;

            if (risk.VesselPositionType == VesselRisk.VesselPositionTypes.ShallowWater)
            {
                probabilityCollisionShipToShip = Math.Pow(10, risk.FrequencyIndexCollisionShipToShip - 6);
                probabilityPortCollision = Math.Pow(10, risk.FrequencyIndexPortCollision - 6);
                probabilityGrounding = Math.Pow(10, risk.FrequencyIndexGrounding - 6);
                sumOfProbabilities = probabilityCollisionShipToShip + probabilityPortCollision + probabilityGrounding;
            }
            else
            {
                probabilityCollisionShipToShip = Math.Pow(10, risk.FrequencyIndexCollisionShipToShip - 6);
                probabilityFoundering = Math.Pow(10, risk.FrequencyIndexFoundering - 6);
                probabilityGroundingDuringNavigation = Math.Pow(10, risk.FrequencyIndexGroundingDuringNavigation - 6);
                probabilityDriftGrounding = Math.Pow(10, risk.FrequencyIndexDriftGrounding - 6);
                sumOfProbabilities = probabilityCollisionShipToShip + probabilityFoundering
                                     + probabilityGroundingDuringNavigation + probabilityDriftGrounding;
            }

            if (sumOfProbabilities > 0)
            {
                if (!useModelledValues)
                {
                    return (probabilityCollisionShipToShip * risk.SeverityIndexCollisionShipToShipNonModelled
                        + probabilityPortCollision * risk.SeverityIndexPortCollisionNonModelled
                        + probabilityFoundering * risk.SeverityIndexFounderingNonModelled
                        + probabilityGrounding * risk.SeverityIndexGroundingNonModelled
                        + probabilityGroundingDuringNavigation * risk.SeverityIndexGroundingDuringNavigationNonModelled
                        + probabilityDriftGrounding * risk.SeverityIndexDriftGroundingNonModelled) / sumOfProbabilities;
                }
                else
                {
                    return (probabilityCollisionShipToShip * risk.SeverityIndexCollisionShipToShipModelled
                    + probabilityPortCollision * risk.SeverityIndexPortCollisionModelled
                    + probabilityFoundering * risk.SeverityIndexFounderingModelled
                    + probabilityGrounding * risk.SeverityIndexGroundingModelled
                    + probabilityGroundingDuringNavigation * risk.SeverityIndexGroundingDuringNavigationModelled
                    + probabilityDriftGrounding * risk.SeverityIndexDriftGroundingModelled) / sumOfProbabilities;
                }
            }
            return 0;
        }

        /// <summary>
        /// Prepares a working copy of the Lagrangian model and its forcing files, then runs it. It
        /// copies the model folders, and for the meteorological, hydrodynamic and wave inputs
        /// either validates stored data and queues it for extraction or validates and copies a
        /// configured HDF file. Queued data is then extracted and the model run. Errors are
        /// reported through statusError, not thrown.
        /// </summary>
        public static void RunLagrangianModel(DateTime dateTimeToCalculateVesselRisk, Configuration configuration,
            IProgress<Tuple<int, string>> progress, CancellationToken cts, out string statusError)
        {
            ILog log = LogManager.GetLogger(typeof(CoastalRiskHandler));
            log.Debug("Coastal Risk Calculation: Modelled - Start Lagrangian");
            statusError = "";
            try
            {
                // Only the data, exe, GeneralData and res folders are copied into the working
                // root; other folders of the model root are ignored.
                string[] model_folders = Directory.GetDirectories(configuration.ModelRootDirectory);
                foreach (string f in model_folders)
                {
                    string name = new DirectoryInfo(f).Name;
                    if (name == "data" || name == "exe" || name == "GeneralData" || name == "res")
                    {
                        Directory.CreateDirectory(Path.Combine(configuration.WorkingModelRootDirectory, name));
                        FileHandler.CopyDirectories(Path.Combine(configuration.ModelRootDirectory, name), Path.Combine(configuration.WorkingModelRootDirectory, name));
                    }
                }
            }
            catch (Exception)
            {
                statusError = "Coastal Risk Calculation: Modelled - Copying Model Folder to Working Folder";
                log.Error(statusError);
                // On a copy failure the whole working directory is deleted, so the next run starts
                // again from a fresh copy.
                Directory.Delete(configuration.WorkingModelRootDirectory, true);
                return;
            }

            // The run lasts LagrangianRunTimeInHours from the instant; each forcing input must
            // cover this window.
            DateTime endDate = dateTimeToCalculateVesselRisk.AddHours(configuration.LagrangianRunTimeInHours);

            string error;
            // Cancellation returns with statusError still empty, so callers cannot tell it from
            // success by statusError alone.
            if (cts.IsCancellationRequested)
            {
                return;
            }
            // Maps a domain name to the target file path; filled only for inputs with no
            // configured file.
            IDictionary<string, string> hdfFilesToExtract = new Dictionary<string, string>();
            // No configured file: the stored data must cover two hours either side of the run, and
            // the extraction further down uses the same padded window.
            if (String.IsNullOrEmpty(configuration.PathToFileMM5))
            {
                bool success;
                using (ISessionScope sessionScope = BDManagerBaseClass.Instance.NewISessionScope())
                {
                    var sharedDal = new SharedDAL(sessionScope);

                    var operationalDal = new OperationalDAL(sessionScope);

                    Parameter parameter = sharedDal.Parameter.GetByName("air temperature");
                    ModelDomain modelDomain = operationalDal.ModelDomain.GetByName("MM5");

                    // The domain is looked up by the fixed name given here, while the extraction
                    // entry below is keyed by the configured meteorological domain name.
                    success = validateHdfFiles(parameter,
                                               modelDomain,
                                               dateTimeToCalculateVesselRisk.AddHours(-2),
                                               endDate.AddHours(2), operationalDal);
                }
                if (!success)
                {
                    error = "Coastal Risk Calculation - Validate HDF Failed on Model Domain: MM5! - No values found on DB";
                    log.Error(error);
                    statusError = error;
                    return;
                }
                hdfFilesToExtract.Add(configuration.ModelDomainNameForMeteorological, Path.Combine(configuration.WorkingModelRootDirectory, "GeneralData", "ImposedSolution", "METEO-IST_MM5", "meteo.hdf5"));
            }
            else
            {
                // A configured file is checked only against the unpadded run window, then copied
                // over any existing working copy.
                if (
                    !HDFFileHandler.ValidateHdfStartDateEndDateParameter(configuration.PathToFileMM5,
                                                                          dateTimeToCalculateVesselRisk,
                                                                          endDate, "air temperature"))
                {
                    error = "Coastal Risk Calculation - Validate HDF Failed on Model Domain: MM5! - No values found on file: " + configuration.PathToFileMM5;
                    log.Error(error);
                    statusError = error;
                    return;
                }
                try
                {
                    // The existing working copy is deleted first because File.Copy without
                    // overwrite throws when the target exists.
                    if (File.Exists(Path.Combine(configuration.WorkingModelRootDirectory,
                        @"GeneralData\ImposedSolution\METEO-IST_MM5\meteo.hdf5")))
                    {
                        FileHandler.DeleteFileSafe(Path.Combine(
                            configuration.WorkingModelRootDirectory,
                            @"GeneralData\ImposedSolution\METEO-IST_MM5\meteo.hdf5"));
                        log.Debug("Coastal Risk Calculation - File deleted: " + Path.Combine(configuration.WorkingModelRootDirectory, @"GeneralData\ImposedSolution\METEO-IST_MM5\meteo.hdf5"));
                    }
                    log.Debug("Coastal Risk Calculation - Copying file " + configuration.PathToFileMM5 + " to: " + Path.Combine(configuration.WorkingModelRootDirectory, @"GeneralData\ImposedSolution\METEO-IST_MM5\meteo.hdf5"));
                    File.Copy(configuration.PathToFileMM5, Path.Combine(configuration.WorkingModelRootDirectory, @"GeneralData\ImposedSolution\METEO-IST_MM5\meteo.hdf5"));
                    log.Debug("Coastal Risk Calculation - File copied with success: " + configuration.PathToFileMM5);
                }
                catch (Exception exception)
                {
                    error = "Coastal Risk Calculation - Copying HDF file to run location failed: MM5! : " + configuration.PathToFileMM5;
                    log.Error(error);
                    log.Error(exception);
                    statusError = error;
                    return;
                }
            }

            if (cts.IsCancellationRequested)
            {
                return;
            }
            if (String.IsNullOrEmpty(configuration.PathToFileMohid))
            {
                bool success;
                using (ISessionScope sessionScope = BDManagerBaseClass.Instance.NewISessionScope())
                {
                    var sharedDal = new SharedDAL(sessionScope);
                    var operationalDal = new OperationalDAL(sessionScope);

                    // The hydrodynamic data is probed with "temperature" in the database but with
                    // "water level" when a file is configured.
                    Parameter parameter = sharedDal.Parameter.GetByName("temperature");
                    ModelDomain modelDomain = operationalDal.ModelDomain.GetByName("MOHID");
                    success = validateHdfFiles(parameter,
                                               modelDomain,
                                               dateTimeToCalculateVesselRisk.AddHours(-2), endDate.AddHours(2), operationalDal);
                }
                if (!success)
                {
                    error = "Coastal Risk Calculation - Validate HDF Failed on Model Domain: MOHID Hydrodynamics! - No values found on DB";
                    log.Error(error);
                    statusError = error;
                    return;
                }
                hdfFilesToExtract.Add(configuration.ModelDomainNameForHydrodynamic, Path.Combine(configuration.WorkingModelRootDirectory, "GeneralData", "ImposedSolution", "PCOMS_MOHID", "hydro.hdf5"));
            }
            else
            {
                if (
                    !HDFFileHandler.ValidateHdfStartDateEndDateParameter(configuration.PathToFileMohid,
                                                                          dateTimeToCalculateVesselRisk,
                                                                          endDate, "water level"))
                {
                    error = "Coastal Risk Calculation - Validate HDF Failed on Model Domain: MOHID (Hydrodynamics)! - No values found on file: " + configuration.PathToFileMohid;
                    log.Error(error);
                    statusError = error;
                    return;
                }
                try
                {
                    if (File.Exists(Path.Combine(configuration.WorkingModelRootDirectory,
                        @"GeneralData\ImposedSolution\PCOMS_MOHID\hydro.hdf5")))
                    {
                        FileHandler.DeleteFileSafe(Path.Combine(
                            configuration.WorkingModelRootDirectory,
                            @"GeneralData\ImposedSolution\PCOMS_MOHID\hydro.hdf5"));
                        log.Debug("Coastal Risk Calculation - File deleted: " + Path.Combine(configuration.WorkingModelRootDirectory,
                            @"GeneralData\ImposedSolution\PCOMS_MOHID\hydro.hdf5"));
                    }
                    log.Debug("Coastal Risk Calculation - Copying file " + configuration.PathToFileMohid + " to: " + Path.Combine(configuration.WorkingModelRootDirectory,
                            @"GeneralData\ImposedSolution\PCOMS_MOHID\hydro.hdf5"));
                    File.Copy(configuration.PathToFileMohid, Path.Combine(configuration.WorkingModelRootDirectory, @"GeneralData\ImposedSolution\PCOMS_MOHID\hydro.hdf5"));
                    log.Debug("Coastal Risk Calculation - File copied with success: " + configuration.PathToFileMohid);
                }
                catch (Exception exception)
                {
                    error = "Coastal Risk Calculation - Copying HDF file to run location failed: MOHID! - No values found on file: " + configuration.PathToFileMohid;
                    log.Error(error);
                    log.Error(exception);
                    statusError = error;
                    return;
                }
            }
            if (cts.IsCancellationRequested)
            {
                return;
            }
            if (String.IsNullOrEmpty(configuration.PathToFileWW3))
            {
                bool success;
                using (ISessionScope sessionScope = BDManagerBaseClass.Instance.NewISessionScope())
                {
                    var sharedDal = new SharedDAL(sessionScope);
                    var operationalDal = new OperationalDAL(sessionScope);
                    // The wave data is probed with "peak frequency" both in the database and in a
                    // configured file.
                    Parameter parameter = sharedDal.Parameter.GetByName("peak frequency");
                    ModelDomain modelDomain = operationalDal.ModelDomain.GetByName("WW3");
                    success = validateHdfFiles(parameter,
                                               modelDomain,
                                               dateTimeToCalculateVesselRisk.AddHours(-2), endDate.AddHours(2), operationalDal);
                }
                if (!success)
                {
                    error = "Coastal Risk Calculation - Validate HDF Failed on Model Domain: WW3! - No values found on DB";
                    log.Error(error);
                    statusError = error;
                    return;
                }
                hdfFilesToExtract.Add(configuration.ModelDomainNameForWaves, Path.Combine(configuration.WorkingModelRootDirectory, "GeneralData", "ImposedSolution", "IST_WW3", "waves.hdf5"));
            }
            else
            {
                if (
                    !HDFFileHandler.ValidateHdfStartDateEndDateParameter(configuration.PathToFileWW3,
                                                                          dateTimeToCalculateVesselRisk,
                                                                          endDate, "peak frequency"))
                {
                    error = "Coastal Risk Calculation - Validate HDF Failed on Model Domain: WW3! - No values found on file: " + configuration.PathToFileWW3;
                    log.Error(error);
                    statusError = error;
                    return;
                }
                try
                {
                    if (File.Exists(Path.Combine(configuration.WorkingModelRootDirectory,
                        @"GeneralData\ImposedSolution\IST_WW3\waves.hdf5")))
                    {
                        FileHandler.DeleteFileSafe(Path.Combine(
                            configuration.WorkingModelRootDirectory,
                            @"GeneralData\ImposedSolution\IST_WW3\waves.hdf5"));
                        log.Debug("Coastal Risk Calculation - File deleted: " + Path.Combine(configuration.WorkingModelRootDirectory, @"GeneralData\ImposedSolution\IST_WW3\waves.hdf5"));
                    }
                    log.Debug("Coastal Risk Calculation - Copying file " + configuration.PathToFileWW3 + " to: " + Path.Combine(configuration.WorkingModelRootDirectory, @"GeneralData\ImposedSolution\IST_WW3\waves.hdf5"));
                    File.Copy(configuration.PathToFileWW3, Path.Combine(configuration.WorkingModelRootDirectory, @"GeneralData\ImposedSolution\IST_WW3\waves.hdf5"));
                    log.Debug("Coastal Risk Calculation - File copied with success: " + configuration.PathToFileWW3);
                }
                catch (Exception exception)
                {
                    error = "Coastal Risk Calculation - Copying HDF file to run location failed: WW3! - No values found on file: " + configuration.PathToFileWW3;
                    log.Error(error);
                    log.Error(exception);
                    statusError = error;
                    return;
                }
            }

            if (cts.IsCancellationRequested)
            {
                return;
            }

            // Only inputs that had no configured file are extracted from the database, over the
            // two-hour padded window.
            if (hdfFilesToExtract.Count > 0)
            {
                ModelledHDFFileHandler.ExtractHdfFilesFromDataBase(hdfFilesToExtract,
                    dateTimeToCalculateVesselRisk.AddHours(-2),
                    endDate.AddHours(2),
                    new Progress<Tuple<int, string>>(),
                    cts);
            }

            if (cts.IsCancellationRequested)
            {
                return;
            }

            try
            {
                // Model failures are reported in statusError and logged, not thrown.
                LagrangianModelHandler.RunModelFromDataBase(dateTimeToCalculateVesselRisk, configuration, progress, cts);
            }
            catch (Exception exception)
            {
                statusError = "Error executing LagrangianModelHandler - Exception:\n" + exception.ToString();
                log.Error("Error executing LagrangianModelHandler - Exception:\n", exception);
            }
            log.Debug("Coastal Risk Calculation: Modelled - End Lagrangian");
        }

        /// <summary>
        /// Returns the key of the first band with ValueMin ≤ value &lt; ValueMax, so list order
        /// decides overlapping bands and a value equal to a band's ValueMax falls to the next band.
        /// Example: bands [0, 5) → 1 and [5, 10) → 1.5 give 1.5 for 5. No matching band, including
        /// an empty list, gives 0.
        /// </summary>
        public static double GetValueFromListRelationKeyFromTo(IList<RelationKeyFromTo> list, double value)
        {
            foreach (RelationKeyFromTo rel in list)
            {
                if (rel.ValueMin <= value && rel.ValueMax > value)
                {
                    return rel.ValueKey;
                }
            }

            return 0;
        }

        /// <summary>
        /// Percentile with linear interpolation between the two nearest ranks. Example: values 1..5
        /// at 0.9 give rank 1 + 4 × 0.9 = 4.6, so 4 + (5 − 4) × 0.6 = 4.6. One value returns that
        /// value, and an empty list gives 0. The list is sorted in place.
        /// </summary>
        private static double getPercentile(List<Object> riskValues, Configuration currentConfiguration)
        {
            // Percentile is read in percent and divided by 100 to get a fraction.
            var percentile = currentConfiguration.Percentile / 100;

            // The list holds boxed doubles, which sort with their default comparer.
            riskValues.Sort();

            // 1-based rank: its floor is the lower neighbour and the next rank the upper
            // neighbour.
            var n = 1 + (riskValues.Count - 1) * percentile;

            int minIndex = Convert.ToInt32(Math.Floor(n));
            int maxIndex = minIndex + 1;
            double minValue = 0.0;
            double maxValue = 0.0;
            int i = 0;
            foreach (double value in riskValues)
            {
                if (i == minIndex - 1)
                {
                    minValue = value;
                    maxValue = value;
                }
                else if (i == maxIndex - 1)
                {
                    maxValue = value;
                    break;
                }
                i++;
            }

            // When the upper neighbour is past the end, maxValue equals minValue and the result is
            // the last value.
            return minValue + (maxValue - minValue) * (n - minIndex);
        }

        /*
     * Returns a value of a position from the gridData. If the value is out of the mapped area or out of grid area, returns the defaultValue 
     */

        private static double getValueFromModel(VehiclePosition position, GridData gridData, double defaultValue)
        {
            var value = defaultValue;
            if (gridData != null)
            {
                GridPoint gp = gridData.Grid.GetGridPoint(position.GeoPosition);
                // Mapping marks the cells that hold valid data; an unmapped cell keeps the
                // default.
                if (gp != null && gridData.Mapping[gp.I, gp.J])
                {
                    value = gridData.Values[gp.I, gp.J];
                }
            }
            return value;
        }

        /// <summary>
        /// Returns true only when stored data for the domain and parameter starts no later than
        /// startDate and ends no earlier than endDate. This relies on the results being in time
        /// order, so a non-empty result is checked only at its first and last items.
        /// </summary>
        private static bool validateHdfFiles(Parameter parameter, ModelDomain modelDomain,
            DateTime startDate, DateTime endDate, IOperationalDAL operationalDal)
        {
            ILog log = LogManager.GetLogger(typeof(CoastalRiskHandler));

            // A domain or parameter not found by the callers' GetByName lookups fails the check
            // before any query is run.
            if (modelDomain == null)
            {
                log.Debug("Coastal Risk Calculation: Validate HDF - Modem Domain not Found!\n");
                return false;
            }
            if (parameter == null)
            {
                log.Debug("Coastal Risk Calculation: Validate HDF - Parameter not found!\n");
                return false;
            }

            IList<HDFDataSet> hdfValues = operationalDal.HDFDataset.GetByModelDomainParameterAndTime(modelDomain, parameter, startDate, endDate);

            if (hdfValues.Count == 0)
            {
                log.Debug("Coastal Risk Calculation: Validate HDF - No data set values found for the period defined (" + startDate.ToString("yyyy-MM-dd HH:mm") + " -> " + endDate.ToString("yyyy-MM-dd HH:mm") + ")\n");
                return false;
            }
            if (DateTime.Compare(hdfValues[0].DataSetInstant, startDate) > 0)
            {
                log.Debug("Coastal Risk Calculation: Validate HDF - There are no values for the initial period!\nFirst instant found " + hdfValues[0].DataSetInstant.ToString("yyyy-MM-dd HH:mm") + " the start instant was: " + startDate.ToString("yyyy-MM-dd HH:mm") + "\n");
                return false;
            }

            if (DateTime.Compare(endDate, hdfValues[hdfValues.Count - 1].DataSetInstant) > 0)
            {
                log.Debug("Coastal Risk Calculation: Validate HDF - There are no values for the end period!\nLast instant found " + hdfValues[hdfValues.Count - 1].DataSetInstant.ToString("yyyy-MM-dd HH:mm") + " the start instant was: " + startDate.ToString("yyyy-MM-dd HH:mm") + "\n");
                return false;
            }
            return true;
        }

        /// <summary>
        /// Creates and returns a folder "ModelRun_&lt;start&gt;_&lt;end&gt; [Run_NN]" under
        /// rootPath, using the first free run number from 01. Example: if " [Run_01]" exists, "
        /// [Run_02]" is created. A missing rootPath gives the empty string and creates nothing.
        /// </summary>
        public static string CreateModelRunStorageDirectory(string rootPath, DateTime startDateTime, DateTime endDateTime)
        {
            if (Directory.Exists(rootPath))
            {
                var newPath = Path.Combine(rootPath, "ModelRun_" + startDateTime.ToString("yyyyMMdd-HHmm") + "_" + endDateTime.ToString("yyyyMMdd-HHmm"));
                var i = 1;
                do
                {
                    if (!Directory.Exists(newPath + " [Run_" + i.ToString("D2") + "]"))
                    {
                        Directory.CreateDirectory(newPath + " [Run_" + i.ToString("D2") + "]");
                        return newPath + " [Run_" + i.ToString("D2") + "]";
                    }
                    i++;
                } while (true);
            }
            return string.Empty;
        }


        /// <summary>
        /// Returns "&lt;baseName&gt;&lt;yyyyMMdd-HHmmss&gt;.zip" in storeFolder, or the first free
        /// "_001", "_002", … suffix when that name is taken. Only the name is produced; no file is
        /// created.
        /// </summary>
        public static string CreateUniqueZipFileName(string storeFolder, string baseName, DateTime dateTime)
        {
            string currentName = baseName + dateTime.ToString("yyyyMMdd-HHmmss");
            if (!File.Exists(Path.Combine(storeFolder, currentName + ".zip")))
                return Path.Combine(storeFolder, currentName + ".zip");

            int i = 1;
            while (File.Exists(Path.Combine(storeFolder, currentName + "_" + i.ToString("D3") + ".zip")))
                i++;

            return Path.Combine(storeFolder, currentName + "_" + i.ToString("D3") + ".zip");
        }


        #region importFile


        /// <summary>
        /// Reads a comma-separated file of vessel positions, one position per line with ten fields:
        /// MMSI, longitude, latitude, speed, course, status, time stamp, length, breadth and dead
        /// weight. A missing or empty file name gives an empty list, as does any error while
        /// reading or parsing.
        /// </summary>
        public static IList<VesselPositionView> ParseVesselPositionFromFile(string filename, IProgress<Tuple<int, string>> progress, CancellationToken cts)
        {
            ILog log = LogManager.GetLogger(typeof(CoastalRiskHandler));
            IList<VesselPositionView> vesselPositionViews = new List<VesselPositionView>();
            if (String.IsNullOrEmpty(filename))
            {
                log.Debug("Error parsing the file: File name null or empty" + filename);
                return vesselPositionViews;
            }
            if (!File.Exists(filename))
            {
                log.Debug("Error parsing the file: File not found" + filename);
                return vesselPositionViews;
            }
            int linesSinceReport = 0;
            try
            {
                var lines = File.ReadAllLines(filename);
                foreach (var line in lines)
                {
                    // A line with fewer than ten fields throws, and the catch below then discards
                    // every line read so far.
                    string[] vesselPositionFileLine = line.Split(',');
                    VesselPositionView vpv = new VesselPositionView(vesselPositionFileLine[0],//MMSI
                                                                    vesselPositionFileLine[1],//Longitude
                                                                    vesselPositionFileLine[2],//Latitude
                                                                    vesselPositionFileLine[3],//Speed
                                                                    vesselPositionFileLine[4],//Course
                                                                    vesselPositionFileLine[5],//Status
                                                                    vesselPositionFileLine[6],//DateTimeStamp
                                                                    vesselPositionFileLine[7],//Length
                                                                    vesselPositionFileLine[8],//Breadth
                                                                    vesselPositionFileLine[9]);//DeadWeight
                    vesselPositionViews.Add(vpv);

                    // Progress is reported every 10,000 lines as the share of lines read; the
                    // counter is reset after each report.
                    if (++linesSinceReport % 10000 == 0)
                    {
                        linesSinceReport = 0;
                        progress.Report(new Tuple<int, string>(Convert.ToInt32((double)vesselPositionViews.Count / lines.Length * 100), "Reading file"));
                        log.Info("Parsing the file: " + filename);
                    }
                    // Cancellation returns the positions parsed so far rather than an empty list.
                    if (cts.IsCancellationRequested)
                    {
                        log.Debug("Parsing the file: Canceled! " + filename);
                        return vesselPositionViews;
                    }
                }
            }
            catch (Exception e)
            {
                // Any parsing error yields a new empty list, so a caller cannot tell a bad file
                // from an empty one.
                log.Debug("Error parsing the file:" + filename, e);
                return new List<VesselPositionView>();
            }
            log.Info("Parsing the file complete: " + filename);
            return vesselPositionViews;
        }

        /// <summary>
        /// Imports parsed positions in four steps: group them by MMSI into in-memory vessels, find
        /// the MMSIs not yet stored, download details for those, and save vessels of the selected
        /// classes with their new positions. Returns false on cancellation and true when all steps
        /// finish. progress must be non-null.
        /// </summary>
        public static bool InsertVesselPositionViewIntoDatabase(IList<VesselPositionView> vesselPositionViews, IProgress<Tuple<int, string>> progress, CancellationToken cts)
        {
            ILog log = LogManager.GetLogger(typeof(CoastalRiskHandler));

            IList<Vessel> vessels = new List<Vessel>();

            log.Info("Insert Vessel Positions from file into database: STEP 1");
            var rowCount = 0.0;
            // Lookup of the collected vessels is linear per row, so this step grows with rows ×
            // distinct MMSIs.
            foreach (VesselPositionView view in vesselPositionViews)
            {
                var vess = vessels.Where(v => v.MMSI == view.MMSI).FirstOrDefault();
                // The first row seen for an MMSI creates the vessel; later rows only fill a zero
                // dead weight or a NotDefined class, and because these are else-if branches one
                // row fills at most one of the two.
                if (vess == null)
                {
                    vess = new Vessel("", "", view.MMSI, view.VesselType);
                    vessels.Add(vess);
                }
                else if (vess.DeadWeight.Equals(0) && view.DeadWeight > 0)
                {
                    vess.DeadWeight = view.DeadWeight;
                }
                else if (vess.VesselType == Vessel.VesselTypes.NotDefined && view.VesselType != Vessel.VesselTypes.NotDefined)
                {
                    vess.VesselType = view.VesselType;
                }
                vess.AddNewPosition(
                    new VehiclePosition(
                        view.Longitude,
                        view.Latitude,
                        view.Speed,
                        view.Course,
                        view.Status,
                        view.DateTimeStamp

                    ));
                // rowCount is a double, so the modulo test fires every 1,000 rows.
                if (++rowCount % (1000) < 0.001)
                {
                    progress.Report(new Tuple<int, string>(Convert.ToInt32(rowCount / vesselPositionViews.Count * 100), "Creating objects"));
                }

                if (cts.IsCancellationRequested)
                {
                    log.Info("Insert Vessel Positions from file into database: Process Canceled");
                    return false;
                }
            }
            var count = 0.0;
            log.Info("Insert Vessel Positions from file into database: STEP 2");

            progress.Report(new Tuple<int, string>(0, "Checking for objects"));

            IList<Vessel> currentVessels;
            // All stored vessels are loaded once and compared in memory by MMSI.
            using (ISessionScope session = BDManagerBaseClass.GetInstance().NewISessionScope())
            {
                var dal = new VehicleTrackingDAL(session);
                currentVessels = dal.Vessel.GetAll();
            }

            // Only MMSIs absent from the database get their details downloaded.
            IList<Vessel> vesselsToUpdate = new List<Vessel>();
            foreach (Vessel vessel in vessels)
            {
                if (currentVessels.Where(v => v.MMSI == vessel.MMSI).FirstOrDefault() == null)
                    vesselsToUpdate.Add(vessel);

                progress.Report(new Tuple<int, string>(Convert.ToInt32((++count) / vessels.Count * 100), "Checking for objects"));
            }

            count = 0;

            log.Info("Insert Vessel Positions from file into database: STEP 3");
            if (cts.IsCancellationRequested)
            {
                log.Info("Insert Vessel Positions from file into database: Process Canceled");
                return false;
            }
            var rand = new Random();
            // Each new vessel gets its details from DownloadVehicleInfo; a null answer keeps the
            // values from the file and is only logged.
            foreach (Vessel v in vesselsToUpdate)
            {
                //#Updates Vessel Information
                VesselView vesselView = DownloadVehicleInfo.GetVesselPropertiesFromMartineTraffic(v.MMSI);
                Vessel vessel = vessels.Where(vs => vs.MMSI == v.MMSI).FirstOrDefault();
                if (vessel == null)
                {
                    continue;
                }
                if (vesselView != null)
                {
                    vessel.Name = vesselView.Name;
                    vessel.Flag = vesselView.Flag;
                    vessel.Year = vesselView.Year;
                    vessel.Breadth = vesselView.Breadth;
                    vessel.Length = vesselView.Length;
                    vessel.DeadWeight = vesselView.DeadWeight;
                    vessel.IMO = vesselView.IMO;
                    vessel.Photo = vesselView.Photo;
                    vessel.DateUpdated = DateTime.Now;
                }
                else
                {
                    log.Debug("Insert Vessel Positions from file into database: Vessel web requeste failed - MMSI: " + vessel.MMSI);
                }

                // Random.Next excludes its upper bound, so each pause lasts from
                // ThreadSleepTimeAfterDownloadRequest up to just under three times that many
                // milliseconds.
                System.Threading.Thread.Sleep(rand.Next(VehicleTracking.Business.Configuration.CurrentConfiguration.ThreadSleepTimeAfterDownloadRequest,
                    VehicleTracking.Business.Configuration.CurrentConfiguration.ThreadSleepTimeAfterDownloadRequest * 3));
                progress.Report(new Tuple<int, string>(Convert.ToInt32((++count) / vesselsToUpdate.Count * 100), "Downloading updates"));
            }
            count = 0;

            if (cts.IsCancellationRequested)
            {
                log.Info("Insert Vessel Positions from file into database: Process Canceled");
                return false;
            }
            log.Info("Insert Vessel Positions from file into database: STEP 4");
            foreach (Vessel v in vessels)
            {
                // Only fishing and tanker vessels above 100 dead weight, and all cargo and
                // high-speed vessels, are saved; positions of other vessels are dropped.
                if ((v.VesselType == Vessel.VesselTypes.Fishing && v.DeadWeight > 100) ||
                    (v.VesselType == Vessel.VesselTypes.Tanker && v.DeadWeight > 100) ||
                    v.VesselType == Vessel.VesselTypes.Cargo || v.VesselType == Vessel.VesselTypes.HighSpeed)
                {
                    using (ISessionScope session = BDManagerBaseClass.GetInstance().NewISessionScope())
                    {
                        var dal = new VehicleTrackingDAL(session);
                        // Each vessel has its own session. An existing record is reused so the new
                        // positions are appended to it; otherwise a new record is built from the
                        // collected and downloaded values, with the next properties update due in
                        // 1.7 days (about 41 hours).
                        Vessel vessel = dal.Vessel.GetVesselByMMSI(v.MMSI);

                        if (vessel == null)
                        {
                            try
                            {
                                vessel = new Vessel(v.Name, v.Flag, v.MMSI, v.VesselType);
                                vessel.Year = v.Year;
                                vessel.Breadth = v.Breadth;
                                vessel.Length = v.Length;
                                vessel.DeadWeight = v.DeadWeight;
                                vessel.IMO = String.IsNullOrEmpty(v.IMO) ? "" : v.IMO;
                                vessel.Photo = v.Photo;
                                vessel.DateUpdated = v.DateUpdated;
                                vessel.NextVesselPropertiesUpdateDateTime = DateTime.Now.AddDays(1.7);
                            }
                            catch (Exception exception)
                            {
                                log.Error("Insert Vessel Positions from file into database: Error - creating new vessel", exception);
                                continue;
                            }
                        }
                        if (cts.IsCancellationRequested)
                        {
                            log.Info("Insert Vessel Positions from file into database: Process Canceled");
                            return false;
                        }

                        // Positions are copied into new VehiclePosition objects, so the saved
                        // vessel gets its own instances.
                        foreach (VehiclePosition vehiclePosition in v.VehiclePositions)
                        {
                            vessel.AddNewPosition(new VehiclePosition(vehiclePosition.Longitude,
                                                                      vehiclePosition.Latitude,
                                                                      vehiclePosition.Speed,
                                                                      vehiclePosition.Course,
                                                                      vehiclePosition.VehicleStatusType,
                                                                      vehiclePosition.UpdateDateTime));
                        }
                        if (cts.IsCancellationRequested)
                        {
                            log.Info("Insert Vessel Positions from file into database: Process Canceled");
                            return false;
                        }
                        session.SaveOrUpdate(vessel);
                        session.Flush();

                        // Progress is counted over all collected vessels, while only saved vessels
                        // advance it, so it can stay below 100 until the final report.
                        progress.Report(new Tuple<int, string>(Convert.ToInt32((++count) / vessels.Count * 100), "Saving objects"));
                    }
                }
            }
            progress.Report(new Tuple<int, string>(100, "File import completed with success!"));
            log.Info("Insert Vessel Positions from file into database: Process Complete");
            return true;
        }
        #endregion importFile

        /// <summary>
        /// Loads the stored risks within VesselBackWindowMinutes either side of the display time
        /// and keeps those whose ID matches a view's VesselRiskId. Views with no match are dropped,
        /// and the result follows the order of the views.
        /// </summary>
        public static IList<VesselRisk> GetVesselRisksFromMapWindow(IList<VesselRiskView> vesselRiskViewsFromMap)
        {
            IList<VesselRisk> vesselRisks = new List<VesselRisk>();

            if (vesselRiskViewsFromMap.Count == 0)
                return vesselRisks;


            using (ISessionScope sessionScope = BDManagerBaseClass.GetInstance().NewISessionScope())
            {
                var coastalRiskDal = new CoastalRiskDAL(sessionScope);

                // One query covers every view; matching is then done in memory.
                var vehiclePositions = coastalRiskDal.VesselRisk.GetAllVesselRisks(
                    DateTimeManager.Instance.DisplayTime.AddMinutes(-Configuration.CurrentConfiguration.VesselBackWindowMinutes),
                    DateTimeManager.Instance.DisplayTime.AddMinutes(Configuration.CurrentConfiguration.VesselBackWindowMinutes));

                foreach (var view in vesselRiskViewsFromMap)
                {
                    VesselRisk risk = vehiclePositions.Where(v => v.ID == view.VesselRiskId).FirstOrDefault();
                    if (risk != null)
                    {
                        vesselRisks.Add(risk);
                    }
                }
            }
            return vesselRisks;
        }

        /// <summary>
        /// Returns a one-item list: the stored risk of the view's vessel closest to the current
        /// time, or the view itself when the window holds at most one risk for that vessel.
        /// </summary>
        public static IList<VesselRiskView> GetVesselRiskViewList(VesselRiskView view)
        {
            IList<VesselRiskView> vesselRiskViews = new List<VesselRiskView>();

            using (ISessionScope sessionScope = BDManagerBaseClass.GetInstance().NewISessionScope())
            {
                var coastalRiskDal = new CoastalRiskDAL(sessionScope);

                // Risks are fetched for the window around DisplayTime and filtered by the vessel's
                // UniqueIdentification equal to the view's MMSI.
                IList<VesselRisk> risks = coastalRiskDal.VesselRisk.GetByTimeWindow(
                    DateTimeManager.Instance.DisplayTime.AddMinutes(-Configuration.CurrentConfiguration.VesselBackWindowMinutes),
                    DateTimeManager.Instance.DisplayTime.AddMinutes(Configuration.CurrentConfiguration.VesselBackWindowMinutes)
                    ).Where(l => l.Vessel.UniqueIdentification == view.MMSI).ToList();

                if (risks.Count > 1)
                {
                    // Closeness is measured to DateTimeManager.Instance.Now, while the window
                    // above is centred on DisplayTime.
                    Int64 smallerInterval = Math.Abs(DateTimeManager.Instance.Now.Ticks - risks[0].DateTimeOfRisk.Ticks);
                    VesselRiskView choosenView = new VesselRiskView(risks[0].DateTimeOfRisk,
                                                                     risks[0].IntegratedRiskValueNonModelled,
                                                                     risks[0].VehiclePosition,
                                                                     risks[0].VehiclePosition.VehicleStatusType,
                                                                     (Vessel)risks[0].Vessel,
                                                                     risks[0].RiskValueCollisionShipToShipNonModelled,
                                                                     risks[0].RiskValueDriftGroundingNonModelled,
                                                                     risks[0].RiskValueFounderingNonModelled,
                                                                     risks[0].RiskValueGroundingNonModelled,
                                                                     risks[0].RiskValueGroundingDuringNavigationNonModelled,
                                                                     risks[0].RiskValuePortCollisionNonModelled,
                                                                     risks[0].ID);

                    foreach (var x in risks)
                    {
                        Int64 currentInterval = Math.Abs(DateTimeManager.Instance.Now.Ticks - x.DateTimeOfRisk.Ticks);
                        // The strict comparison keeps the earlier risk in list order on ties.
                        if (currentInterval < smallerInterval)
                        {
                            smallerInterval = currentInterval;
                            choosenView = new VesselRiskView(x.DateTimeOfRisk,
                                                             x.IntegratedRiskValueNonModelled,
                                                             x.VehiclePosition,
                                                             x.VehiclePosition.VehicleStatusType,
                                                             (Vessel)x.Vessel,
                                                             x.RiskValueCollisionShipToShipNonModelled,
                                                             x.RiskValueDriftGroundingNonModelled,
                                                             x.RiskValueFounderingNonModelled,
                                                             x.RiskValueGroundingNonModelled,
                                                             x.RiskValueGroundingDuringNavigationNonModelled,
                                                             x.RiskValuePortCollisionNonModelled,
                                                             x.ID);
                        }
                    }
                    vesselRiskViews.Add(choosenView);
                }
                else
                {
                    // With one matching risk or none, the caller's view is returned unchanged and
                    // no stored record replaces it.
                    vesselRiskViews.Add(view);
                }
            }
            return vesselRiskViews;
        }

        /// <summary>
        /// Accident types rated: shallow water uses ShipToShipCollision, PortCollision and
        /// Grounding; deep water uses ShipToShipCollision, Foundering, GroundingDuringNavigation
        /// and DriftGrounding.
        /// </summary>
        public enum CoastalRiskTypes
        {
            ShipToShipCollision = 1,
            PortCollision = 2,
            Foundering = 3,
            Grounding = 4,
            GroundingDuringNavigation = 5,
            DriftGrounding = 6,
            /// <summary>
            /// No switch in this class has a case for Modelled, so it always falls to their
            /// defaults of 0.
            /// </summary>
            Modelled = 50
        }
    }
}

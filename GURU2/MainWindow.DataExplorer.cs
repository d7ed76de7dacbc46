/*
 * Fills the data-explorer labels with details of whatever dataset lies under the mouse, handles
 * wheel, enter and leave events on the render surfaces, and passes updates from other threads onto
 * the UI dispatcher. There is one update method per layer kind: PPI sweep, RHI sweep, airborne
 * vertical sweep, tangential grid and projected grid. Each one turns the cursor into spatial
 * coordinates through the moused surface's viewport and fills the radar and sweep header labels.
 * It then looks up the ray and gate (or grid cell) under the cursor and fills or blanks the
 * per-sample labels. The update methods all read MousedRenderSurface, which the mouse-enter
 * handler sets and the mouse-leave handler clears. Loaded files reach the UI thread through
 * DataFilesLoaded, which either starts a new analysis series or queues the files in ToIngest.
 */
using GURU.Core;
using GURU2;
using GURU2.Data;
using GURU2.Data.DataSources;
using GURU2.GIS;
using GURU2.IO;
using GURU2.Rendering;
using GURU2.Utilities;
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Documents;
using System.Windows.Input;

namespace GURU2
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : Window, GURUApplication
    {
        /// <summary>
        /// These delegate types match the _Threadsafe methods below so that Dispatcher.BeginInvoke
        /// can post them with an object array of arguments.
        /// </summary>
        private delegate void UpdateStatusLabel_Delegate(string text);
        private delegate void UpdateLabel_Delegate(Label lbl, string text);
        private delegate void DataFilesLoaded_Delegate(Dictionary<string, List<DataFile>> DataFiles);

        /// <summary>
        /// For a PPI sweep, the cursor is turned into longitude and latitude and then into a
        /// great-circle azimuth from the radar, which selects the ray. The beam range to the cursor
        /// selects the gate on that ray. Beam geometry is then computed again at that gate's own
        /// range, so the heights and corrected tilt describe the gate and not the exact cursor
        /// point. If no ray or no gate is found, the per-sample labels are blanked and the header
        /// labels stay filled.
        /// </summary>
        private void UpdateDataExplorerGPPI(RadarVolume rv, Cut c, GeoreferencedPPI ppi, Point MousePosition)
        {
            // The product code indexes the per-ray NyquistVelocity, UnambiguousRange and Moments
            // arrays used further down.
            int ProductCode = ppi.GetProductCode(MousedRenderSurface.Product);
            Gavaghan.Geodesy.GeodeticCalculator geoCalc = new Gavaghan.Geodesy.GeodeticCalculator();
            Gavaghan.Geodesy.GlobalCoordinates radarGeo = new Gavaghan.Geodesy.GlobalCoordinates(new Gavaghan.Geodesy.Angle(ppi.RadarInfo.Latitude), new Gavaghan.Geodesy.Angle(ppi.RadarInfo.Longitude));
            // For this layer type Position[0] is read as longitude and Position[1] as latitude, as
            // the GlobalCoordinates constructor below shows.
            double[] Position = MousedRenderSurface.viewport.ClientToSpatial(DatasetLayerType.GeoPPI, MousedRenderSurface.GetClientSize(), MousePosition);
            Gavaghan.Geodesy.GlobalCoordinates targetGeo = new Gavaghan.Geodesy.GlobalCoordinates(new Gavaghan.Geodesy.Angle(Position[1]), new Gavaghan.Geodesy.Angle(Position[0]));

            // Frequencies above 10 GHz get one decimal and others get two, so 9.41e9 Hz shows as
            // "9.41 GHz" and 35e9 Hz as "35.0 GHz".
            string Decimals = "00";
            if (ppi.RadarInfo.Frequency > 10e9) Decimals = "0";
            // Underscores are doubled because a WPF Label treats a single underscore as an
            // access-key marker and would hide it.
            LblRadar.Content = ppi.RadarInfo.Name.Replace("_","__");
            LblFreq.Content = (ppi.RadarInfo.Frequency/1e9).ToString("0." + Decimals) + " GHz (" + ppi.RadarInfo.Band + ")";
            // The displayed radar altitude is the site altitude above mean sea level plus the
            // antenna height above ground.
            LblRadarAlt.Content = (ppi.RadarInfo.AltitudeMSL + ppi.RadarInfo.AntennaHeightAGL).ToString("0.0") + " m";
            LblRadarLat.Content = ppi.RadarInfo.Latitude.ToString("0.000000");
            LblRadarLon.Content = ppi.RadarInfo.Longitude.ToString("0.000000");
            // The custom format gives year/month/day, a space, 24-hour time, then a literal space
            // and "Z".
            LblVolumeTime.Content = rv.GetStartTime().ToString("yyyy/MM/dd' 'HH:mm:ss' ''Z'");
            LblScanType.Content = "PPI " + ppi.FixedTiltAngle.ToString("0.00") + "°";
            LblSweepTime.Content = ppi.GetStartTime().ToString("yyyy/MM/dd' 'HH:mm:ss' ''Z'");
            LblSweep.Content = ppi.Index.ToString();
            LblCut.Content = c.Index.ToString();

            // The azimuth from the radar site to the cursor is measured along the great circle. It
            // is used both to pick the ray and as the displayed angle.
            double TargetAzimuth = Haversine.GetGreatCircleAzimuth(radarGeo.Latitude.Degrees, radarGeo.Longitude.Degrees, targetGeo.Latitude.Degrees, targetGeo.Longitude.Degrees);

            // GetRay returns -1 when no ray matches the azimuth, and the outer else branch then
            // clears the per-sample labels.
            int RayIndex = ppi.GetRay(TargetAzimuth);
            LblAngle.Content = TargetAzimuth.ToString("0.00") + "°";
            if (RayIndex != -1)
            {
                // GeometryFromTarget supplies the slant range to the cursor. GetGateIndex maps
                // that range to a gate and returns -1 when it falls outside the ray.
                BeamGeometry beamInfo = ppi.GeometryFromTarget(Position[0], Position[1]);
                int GateIndex = ppi.Rays[RayIndex].GetGateIndex((float)beamInfo.BeamRange);

                if (GateIndex != -1)
                {
                    // Ranges above 10000 m switch to kilometres: 12345.6 m shows as "12.35 km",
                    // while 9000 m stays "9000.00 m".
                    double Range = ppi.Rays[RayIndex].GetGateRange(GateIndex);
                    string RangeText = Range.ToString("0.00") + " m";
                    if (Range > 10000)
                        RangeText = (Range / 1000).ToString("0.00") + " km";
                    // The geometry is recomputed from the ray's own azimuth and elevation at the
                    // gate range, replacing the cursor-based beamInfo for the height and
                    // corrected-tilt labels.
                    beamInfo = ppi.GeometryToTarget(ppi.Rays[RayIndex].Azimuth, ppi.Rays[RayIndex].Elevation, Range);
                    


                    // Above-radar-level height uses the same m/km threshold as range.
                    double ARL = beamInfo.BeamHeightARL;
                    string ARLText = ARL.ToString("0.00") + " m";
                    if (ARL > 10000) ARLText = (ARL / 1000).ToString("0.00") + " km";

                    double ASL = beamInfo.BeamHeightASL;
                    string ASLText = ASL.ToString("0.00") + " m";
                    if (ASL > 10000) ASLText = (ASL / 1000).ToString("0.00") + " km";




                    LblBeamTime.Content = ppi.Rays[RayIndex].Time.ToString("yyyy/MM/dd' 'HH:mm:ss' ''Z'");
                    LblRay.Content = RayIndex.ToString();
                    LblAzimuth.Content = ppi.Rays[RayIndex].Azimuth.ToString("0.00") + "°";
                    LblTilt.Content = ppi.Rays[RayIndex].RawElevation.ToString("0.00") + "°";
                    LblCorrTilt.Content = beamInfo.EffectiveAngle.ToString("0.00") + "°";

                    // The per-product Nyquist and unambiguous-range arrays are only indexed when
                    // the surface's product belongs to this sweep. Otherwise the labels are
                    // cleared.
                    if (ppi.Products.Contains(MousedRenderSurface.Product))
                    {
                        LblNyquist.Content = ppi.Rays[RayIndex].NyquistVelocity[ProductCode].ToString("0.00") + " m/s";
                        // UnambiguousRange is divided by 1000, so 150000 shows as "150.00 km".
                        LblUnambRange.Content = (ppi.Rays[RayIndex].UnambiguousRange[ProductCode] / 1000).ToString("0.00") + " km";
                    }
                    else
                    {
                        LblNyquist.Content = "";
                        LblUnambRange.Content = "";
                    }

                    LblGate.Content = GateIndex;
                    LblRange.Content = RangeText;
                    LblARL.Content = ARLText;
                    LblASL.Content = ASLText;

                    if (ppi.Products.Contains(MousedRenderSurface.Product))
                    {
                        LblLblValue.Content = MousedRenderSurface.Product.Replace("_", "__") + " Value";
                        // NaN samples are shown as "RF" and negative infinity as "ND". Any other
                        // value is printed with two decimals and the unit looked up by product
                        // name.
                        if (float.IsNaN(ppi.Rays[RayIndex].Moments[ProductCode][GateIndex]))
                            LblValue.Content = "RF";
                        else if (float.IsNegativeInfinity(ppi.Rays[RayIndex].Moments[ProductCode][GateIndex]))
                            LblValue.Content = "ND";
                        else
                            LblValue.Content = ppi.Rays[RayIndex].Moments[ProductCode][GateIndex].ToString("0.00") + " " + ppi.Units[MousedRenderSurface.Product];
                    }
                    else
                    {
                        LblValue.Content = "";
                    }
                }
                else
                {
                    // The cursor lies on a ray but beyond its gates, so every per-ray and per-gate
                    // label is blanked.
                    LblBeamTime.Content = "";
                    LblRay.Content = "";
                    LblAzimuth.Content = "";
                    LblTilt.Content = "";
                    LblCorrTilt.Content = "";
                    LblNyquist.Content = "";
                    LblUnambRange.Content = "";
                    LblGate.Content = "";
                    LblRange.Content = "";
                    LblARL.Content = "";
                    LblASL.Content = "";
                    LblLblValue.Content = "";
                    LblValue.Content = "";
                }


            }
            else
            {
                // No ray covers the cursor's azimuth, so the same set of labels is blanked.
                LblBeamTime.Content = "";
                LblRay.Content = "";
                LblAzimuth.Content = "";
                LblTilt.Content = "";
                LblCorrTilt.Content = "";
                LblNyquist.Content = "";
                LblUnambRange.Content = "";
                LblGate.Content = "";
                LblRange.Content = "";
                LblARL.Content = "";
                LblASL.Content = "";
                LblLblValue.Content = "";
                LblValue.Content = "";
            }
        }
        /// <summary>
        /// For an RHI sweep, the cursor is read as planar X/Y in metres. The ray is chosen by the
        /// emitter angle of the beam that reaches that point, and heights are recomputed at the
        /// selected gate's range. The coordinates label is filled here as well, which the PPI
        /// method does not do.
        /// </summary>
        private void UpdateDataExplorerGRHI(RadarVolume rv, Cut c, RHI rhi, Point MousePosition)
        {
            int ProductCode = rhi.GetProductCode(MousedRenderSurface.Product);
            Gavaghan.Geodesy.GeodeticCalculator geoCalc = new Gavaghan.Geodesy.GeodeticCalculator();
            Gavaghan.Geodesy.GlobalCoordinates radarGeo = new Gavaghan.Geodesy.GlobalCoordinates(new Gavaghan.Geodesy.Angle(rhi.RadarInfo.Latitude), new Gavaghan.Geodesy.Angle(rhi.RadarInfo.Longitude));
            double[] Position = MousedRenderSurface.viewport.ClientToSpatial(DatasetLayerType.GeoRHI, MousedRenderSurface.GetClientSize(), MousePosition);
            Gavaghan.Geodesy.GlobalCoordinates targetGeo = new Gavaghan.Geodesy.GlobalCoordinates(new Gavaghan.Geodesy.Angle(Position[1]), new Gavaghan.Geodesy.Angle(Position[0]));

            string Decimals = "00";
            if (rhi.RadarInfo.Frequency > 10e9) Decimals = "0";
            LblRadar.Content = rhi.RadarInfo.Name.Replace("_", "__");
            LblFreq.Content = (rhi.RadarInfo.Frequency / 1e9).ToString("0." + Decimals) + " GHz (" + rhi.RadarInfo.Band + ")";
            LblRadarAlt.Content = (rhi.RadarInfo.AltitudeMSL + rhi.RadarInfo.AntennaHeightAGL).ToString("0.0") + " m";
            LblRadarLat.Content = rhi.RadarInfo.Latitude.ToString("0.000000");
            LblRadarLon.Content = rhi.RadarInfo.Longitude.ToString("0.000000");
            LblVolumeTime.Content = rv.GetStartTime().ToString("yyyy/MM/dd' 'HH:mm:ss' ''Z'");
            LblScanType.Content = "RHI " + rhi.FixedTiltAngle.ToString("0.00") + "°";
            LblSweepTime.Content = rhi.GetStartTime().ToString("yyyy/MM/dd' 'HH:mm:ss' ''Z'");
            LblSweep.Content = rhi.Index.ToString();
            LblCut.Content = c.Index.ToString();

            // When GeometryFromTarget yields null, the method returns after the header labels are
            // set. The per-sample and coordinate labels then keep the values from the previous
            // mouse move.
            BeamGeometry TargetBeamInfo = rhi.GeometryFromTarget(Position[0], Position[1]);
            if (TargetBeamInfo == null) return;
            double EmitterAngle = TargetBeamInfo.EmitterAngle;
            
            int RayIndex = rhi.GetRay(EmitterAngle);
            double factor = 1;
            string units = "m";
            // Both coordinates switch to km when either one exceeds 10000. For example, (12000,
            // 500) shows as "X 12.00km / Y 0.50km". Only values above +10000 trigger the switch,
            // so a coordinate of -15000 stays in metres.
            if (Position[0] > 10000 || Position[1] > 10000)
            {
                factor = 1000;
                units = "km";
            }
            LblCoordinates.Content = "X " + (Position[0] / factor).ToString("0.00") + units + " / Y " + (Position[1] / factor).ToString("0.00") + units;
            LblAngle.Content = EmitterAngle.ToString("0.00") + "°";
            if (RayIndex != -1)
            {
                BeamGeometry beamInfo = rhi.GeometryFromTarget(Position[0], Position[1]);
                int GateIndex = rhi.Rays[RayIndex].GetGateIndex((float)beamInfo.BeamRange);

                if (GateIndex != -1)
                {
                    double Range = rhi.Rays[RayIndex].GetGateRange(GateIndex);
                    string RangeText = Range.ToString("0.00") + " m";
                    if (Range > 10000)
                        RangeText = (Range / 1000).ToString("0.00") + " km";
                    // Here the sweep's fixed angle goes into the first argument, where the PPI
                    // method passes the ray azimuth. It is paired with the ray's raw elevation at
                    // the gate range.
                    beamInfo = rhi.GeometryToTarget(rhi.FixedTiltAngle, rhi.Rays[RayIndex].RawElevation, Range);



                    double ARL = beamInfo.BeamHeightARL;
                    string ARLText = ARL.ToString("0.00") + " m";
                    if (ARL > 10000) ARLText = (ARL / 1000).ToString("0.00") + " km";

                    double ASL = beamInfo.BeamHeightASL;
                    string ASLText = ASL.ToString("0.00") + " m";
                    if (ASL > 10000) ASLText = (ASL / 1000).ToString("0.00") + " km";




                    LblBeamTime.Content = rhi.Rays[RayIndex].Time.ToString("yyyy/MM/dd' 'HH:mm:ss' ''Z'");
                    LblRay.Content = RayIndex.ToString();
                    LblAzimuth.Content = rhi.Rays[RayIndex].Azimuth.ToString("0.00") + "°";
                    LblTilt.Content = rhi.Rays[RayIndex].RawElevation.ToString("0.00") + "°";
                    LblCorrTilt.Content = beamInfo.EffectiveAngle.ToString("0.00") + "°";

                    // The same product-membership check as for PPI guards the per-product arrays.
                    if (rhi.Products.Contains(MousedRenderSurface.Product))
                    {
                        LblNyquist.Content = rhi.Rays[RayIndex].NyquistVelocity[ProductCode].ToString("0.00") + " m/s";
                        LblUnambRange.Content = (rhi.Rays[RayIndex].UnambiguousRange[ProductCode] / 1000).ToString("0.00") + " km";
                    }
                    else
                    {
                        LblNyquist.Content = "";
                        LblUnambRange.Content = "";
                    }
                    LblGate.Content = GateIndex;
                    LblRange.Content = RangeText;
                    LblARL.Content = ARLText;
                    LblASL.Content = ASLText;
                    if (rhi.Products.Contains(MousedRenderSurface.Product))
                    {
                        LblLblValue.Content = MousedRenderSurface.Product.Replace("_", "__") + " Value";
                        // The RF/ND convention is the same as in the PPI method: NaN shows "RF",
                        // negative infinity shows "ND", and anything else is the formatted value
                        // with units.
                        if (float.IsNaN(rhi.Rays[RayIndex].Moments[ProductCode][GateIndex]))
                            LblValue.Content = "RF";
                        else if (float.IsNegativeInfinity(rhi.Rays[RayIndex].Moments[ProductCode][GateIndex]))
                            LblValue.Content = "ND";
                        else
                            LblValue.Content = rhi.Rays[RayIndex].Moments[ProductCode][GateIndex].ToString("0.00") + " " + rhi.Units[MousedRenderSurface.Product];
                    }
                    else
                    {
                        LblValue.Content = "";
                    }
                }
                else
                {
                    // The cursor is past the last gate, so the per-sample labels are blanked and
                    // the header labels are kept.
                    LblBeamTime.Content = "";
                    LblRay.Content = "";
                    LblAzimuth.Content = "";
                    LblTilt.Content = "";
                    LblCorrTilt.Content = "";
                    LblNyquist.Content = "";
                    LblUnambRange.Content = "";
                    LblGate.Content = "";
                    LblRange.Content = "";
                    LblARL.Content = "";
                    LblASL.Content = "";
                    LblLblValue.Content = "";
                    LblValue.Content = "";
                }


            }
            else
            {
                LblBeamTime.Content = "";
                LblRay.Content = "";
                LblAzimuth.Content = "";
                LblTilt.Content = "";
                LblCorrTilt.Content = "";
                LblNyquist.Content = "";
                LblUnambRange.Content = "";
                LblGate.Content = "";
                LblRange.Content = "";
                LblARL.Content = "";
                LblASL.Content = "";
                LblLblValue.Content = "";
                LblValue.Content = "";
            }
        }
        /// <summary>
        /// For an airborne vertical sweep, the ray is chosen by the pointing angle from the origin
        /// to the cursor. Because the radar moves, its position labels are taken from the selected
        /// ray instead of RadarInfo and are cleared with the other per-sample labels. Heights come
        /// from the cursor-based geometry and are not recomputed at the gate range.
        /// </summary>
        private void UpdateDataExplorerAIR(RadarVolume rv, Cut c, AirborneVerticalSweep rhi, Point MousePosition)
        {
            int ProductCode = rhi.GetProductCode(MousedRenderSurface.Product);
            Gavaghan.Geodesy.GeodeticCalculator geoCalc = new Gavaghan.Geodesy.GeodeticCalculator();
            Gavaghan.Geodesy.GlobalCoordinates radarGeo = new Gavaghan.Geodesy.GlobalCoordinates(new Gavaghan.Geodesy.Angle(rhi.RadarInfo.Latitude), new Gavaghan.Geodesy.Angle(rhi.RadarInfo.Longitude));
            // No latitude/longitude is built here. Position stays as planar X/Y from the
            // airborne-vertical viewport.
            double[] Position = MousedRenderSurface.viewport.ClientToSpatial(DatasetLayerType.AirborneVertical, MousedRenderSurface.GetClientSize(), MousePosition);

            string Decimals = "00";
            if (rhi.RadarInfo.Frequency > 10e9) Decimals = "0";
            LblRadar.Content = rhi.RadarInfo.Name.Replace("_", "__");
            LblFreq.Content = (rhi.RadarInfo.Frequency / 1e9).ToString("0." + Decimals) + " GHz (" + rhi.RadarInfo.Band + ")";
            LblVolumeTime.Content = rv.GetStartTime().ToString("yyyy/MM/dd' 'HH:mm:ss' ''Z'");
            LblScanType.Content = "AIR " + rhi.FixedTiltAngle.ToString("0.00") + "°";
            LblSweepTime.Content = rhi.GetStartTime().ToString("yyyy/MM/dd' 'HH:mm:ss' ''Z'");
            LblSweep.Content = rhi.Index.ToString();
            LblCut.Content = c.Index.ToString();


            // GetPointingAngle turns the cursor X/Y into the angle used both to pick the ray and
            // for the angle label.
            double Deg = rhi.GetPointingAngle(Position[0], Position[1]);
            int RayIndex = rhi.GetRay(Deg);
            double factor = 1;
            string units = "m";
            // The m/km switch works as in the RHI method: it applies when either coordinate
            // exceeds 10000.
            if (Position[0] > 10000 || Position[1] > 10000)
            {
                factor = 1000;
                units = "km";
            }
            LblCoordinates.Content = "X " + (Position[0] / factor).ToString("0.00") + units + " / Y " + (Position[1] / factor).ToString("0.00") + units;
            LblAngle.Content = Deg.ToString("0.00") + "°";

            BeamGeometry beamInfo = rhi.GeometryFromTarget(Position[0], Position[1]);
            // Both a ray and a non-null geometry are required. If either is missing, the else
            // branch blanks everything, including the radar position labels.
            if (RayIndex != -1 && beamInfo != null)
            {
                // R0 is the in-plane distance from the origin to the cursor. Dividing by
                // |cos(tilt)| stretches it to the slant range along the tilted beam. With a tilt
                // of 20° and R0 = 1000 m, cos 20° ≈ 0.9397 and R ≈ 1064.2 m. The absolute value
                // keeps R positive for tilts whose cosine is negative.
                double R0 = Math.Sqrt(Position[0] * Position[0] + Position[1] * Position[1]);
                double R = R0 / Math.Abs(Math.Cos(AngleMath.Radians(rhi.FixedTiltAngle)));
                int GateIndex = rhi.Rays[RayIndex].GetGateIndex((float)R);

                if (GateIndex != -1)
                {
                    // Radar altitude, latitude and longitude come from the ray's RadarLocation,
                    // reflecting where the platform was when that ray was taken.
                    LblRadarAlt.Content = rhi.Rays[RayIndex].RadarLocation.Elevation.ToString("0.00") + " m";
                    LblRadarLat.Content = rhi.Rays[RayIndex].RadarLocation.Latitude.Degrees.ToString("0.000000");
                    LblRadarLon.Content = rhi.Rays[RayIndex].RadarLocation.Longitude.Degrees.ToString("0.000000");


                    double Range = rhi.Rays[RayIndex].GetGateRange(GateIndex);
                    string RangeText = Range.ToString("0.00") + " m";
                    if (Range > 10000)
                        RangeText = (Range / 1000).ToString("0.00") + " km";


                    // Heights use the beamInfo computed from the cursor position, not from the
                    // gate's range.
                    double ARL = beamInfo.BeamHeightARL;
                    string ARLText = ARL.ToString("0.00") + " m";
                    if (ARL > 10000) ARLText = (ARL / 1000).ToString("0.00") + " km";

                    double ASL = beamInfo.BeamHeightASL;
                    string ASLText = ASL.ToString("0.00") + " m";
                    if (ASL > 10000) ASLText = (ASL / 1000).ToString("0.00") + " km";




                    LblBeamTime.Content = rhi.Rays[RayIndex].Time.ToString("yyyy/MM/dd' 'HH:mm:ss' ''Z'");
                    LblRay.Content = RayIndex.ToString();
                    LblAzimuth.Content = rhi.Rays[RayIndex].Azimuth.ToString("0.00") + "°";
                    LblTilt.Content = rhi.Rays[RayIndex].RawElevation.ToString("0.00") + "°";
                    LblCorrTilt.Content = beamInfo.EffectiveAngle.ToString("0.00") + "°";

                    // The product-membership guard is the same as for the ground-based sweeps.
                    if (rhi.Products.Contains(MousedRenderSurface.Product))
                    {
                        LblNyquist.Content = rhi.Rays[RayIndex].NyquistVelocity[ProductCode].ToString("0.00") + " m/s";
                        LblUnambRange.Content = (rhi.Rays[RayIndex].UnambiguousRange[ProductCode] / 1000).ToString("0.00") + " km";
                    }
                    else
                    {
                        LblNyquist.Content = "";
                        LblUnambRange.Content = "";
                    }

                    LblGate.Content = GateIndex;
                    LblRange.Content = RangeText;
                    LblARL.Content = ARLText;
                    LblASL.Content = ASLText;
                    if (rhi.Products.Contains(MousedRenderSurface.Product))
                    {
                        LblLblValue.Content = MousedRenderSurface.Product.Replace("_", "__") + " Value";
                        if (float.IsNaN(rhi.Rays[RayIndex].Moments[ProductCode][GateIndex]))
                            LblValue.Content = "RF";
                        else if (float.IsNegativeInfinity(rhi.Rays[RayIndex].Moments[ProductCode][GateIndex]))
                            LblValue.Content = "ND";
                        else
                            LblValue.Content = rhi.Rays[RayIndex].Moments[ProductCode][GateIndex].ToString("0.00") + " " + rhi.Units[MousedRenderSurface.Product];
                    }
                    else
                    {
                        LblValue.Content = "";
                    }
                }
                else
                {
                    // This blank set also clears the three radar-position labels, because on this
                    // path they are filled per ray.
                    LblBeamTime.Content = "";
                    LblRay.Content = "";
                    LblAzimuth.Content = "";
                    LblTilt.Content = "";
                    LblCorrTilt.Content = "";
                    LblRadarAlt.Content = "";
                    LblRadarLat.Content = "";
                    LblRadarLon.Content = "";
                    LblNyquist.Content = "";
                    LblUnambRange.Content = "";
                    LblGate.Content = "";
                    LblRange.Content = "";
                    LblARL.Content = "";
                    LblASL.Content = "";
                    LblLblValue.Content = "";
                    LblValue.Content = "";
                }


            }
            else
            {
                LblBeamTime.Content = "";
                LblRay.Content = "";
                LblAzimuth.Content = "";
                LblTilt.Content = "";
                LblCorrTilt.Content = "";
                LblRadarAlt.Content = "";
                LblRadarLat.Content = "";
                LblRadarLon.Content = "";
                LblNyquist.Content = "";
                LblUnambRange.Content = "";
                LblGate.Content = "";
                LblRange.Content = "";
                LblARL.Content = "";
                LblASL.Content = "";
                LblLblValue.Content = "";
                LblValue.Content = "";
            }
        }
        /// <summary>
        /// For a tangential grid, the cursor's latitude/longitude is mapped to a grid cell. The two
        /// cell indices are shown in the ray and gate labels, and the sample value is read from the
        /// 2-D data array. There are no Nyquist, range or height labels here, and the product is
        /// not checked against a product list before ProductCode is used.
        /// </summary>
        private void UpdateDataExplorerTangentialGrid(GriddedDataset rv, DataGridLayerGroup c, TangentialGridLayer ppi, Point MousePosition)
        {
            int ProductCode = ppi.GetProductCode(MousedRenderSurface.Product);
            Gavaghan.Geodesy.GeodeticCalculator geoCalc = new Gavaghan.Geodesy.GeodeticCalculator();
            Gavaghan.Geodesy.GlobalCoordinates radarGeo = new Gavaghan.Geodesy.GlobalCoordinates(new Gavaghan.Geodesy.Angle(ppi.RadarInfo.Latitude), new Gavaghan.Geodesy.Angle(ppi.RadarInfo.Longitude));
            double[] Position = MousedRenderSurface.viewport.ClientToSpatial(DatasetLayerType.GeoGrid, MousedRenderSurface.GetClientSize(), MousePosition);
            Gavaghan.Geodesy.GlobalCoordinates targetGeo = new Gavaghan.Geodesy.GlobalCoordinates(new Gavaghan.Geodesy.Angle(Position[1]), new Gavaghan.Geodesy.Angle(Position[0]));

            string Decimals = "00";
            if (ppi.RadarInfo.Frequency > 10e9) Decimals = "0";
            LblRadar.Content = ppi.RadarInfo.Name.Replace("_", "__");
            LblFreq.Content = (ppi.RadarInfo.Frequency / 1e9).ToString("0." + Decimals) + " GHz (" + ppi.RadarInfo.Band + ")";
            LblRadarAlt.Content = (ppi.RadarInfo.AltitudeMSL + ppi.RadarInfo.AntennaHeightAGL).ToString("0.0") + " m";
            LblRadarLat.Content = ppi.RadarInfo.Latitude.ToString("0.000000");
            LblRadarLon.Content = ppi.RadarInfo.Longitude.ToString("0.000000");
            LblVolumeTime.Content = rv.GetStartTime().ToString("yyyy/MM/dd' 'HH:mm:ss' ''Z'");
            // The grid altitude in metres is shown in kilometres with one decimal, so 2500 shows
            // as "GRID 2.5km".
            LblScanType.Content = "GRID " + (ppi.AltitudeMSL/1000).ToString("0.0") + "km";
            LblSweepTime.Content = ppi.GetStartTime().ToString("yyyy/MM/dd' 'HH:mm:ss' ''Z'");
            LblSweep.Content = ppi.Index.ToString();
            LblCut.Content = c.Index.ToString();

            // CellFromCoordinates returns null when the point lies outside the grid, and otherwise
            // returns two indices into each Data array.
            int[] Gates = ppi.CellFromCoordinates(targetGeo.Latitude.Degrees, targetGeo.Longitude.Degrees);
            if(Gates != null)
            {
                LblRay.Content = Gates[0].ToString();
                LblGate.Content = Gates[1].ToString();
                LblLblValue.Content = MousedRenderSurface.Product.Replace("_","__") + " Value";
                // Data[ProductCode] is indexed by the two cell indices, with the same NaN → "RF"
                // and negative-infinity → "ND" convention as the sweeps.
                if (float.IsNaN(ppi.Data[ProductCode][Gates[0], Gates[1]]))
                    LblValue.Content = "RF";
                else if (float.IsNegativeInfinity(ppi.Data[ProductCode][Gates[0], Gates[1]]))
                    LblValue.Content = "ND";
                else
                    LblValue.Content = ppi.Data[ProductCode][Gates[0], Gates[1]].ToString("0.00") + " " + ppi.Units[MousedRenderSurface.Product];
            }
            else
            {
                // Only the two index labels are cleared here, so the value labels keep whatever
                // they last held.
                LblRay.Content = "";
                LblGate.Content = "";
            }

        }
        /// <summary>
        /// For a projected square grid, the flow matches the tangential grid: header labels, then
        /// the cell lookup from latitude/longitude, then the value label. The only difference is
        /// how the source altitude is printed.
        /// </summary>
        private void UpdateDataExplorerProjectedGrid(GriddedDataset rv, DataGridLayerGroup c, ProjectedSquareGrid ppi, Point MousePosition)
        {
            int ProductCode = ppi.GetProductCode(MousedRenderSurface.Product);
            Gavaghan.Geodesy.GeodeticCalculator geoCalc = new Gavaghan.Geodesy.GeodeticCalculator();
            Gavaghan.Geodesy.GlobalCoordinates radarGeo = new Gavaghan.Geodesy.GlobalCoordinates(new Gavaghan.Geodesy.Angle(ppi.RadarInfo.Latitude), new Gavaghan.Geodesy.Angle(ppi.RadarInfo.Longitude));
            double[] Position = MousedRenderSurface.viewport.ClientToSpatial(DatasetLayerType.GeoGrid, MousedRenderSurface.GetClientSize(), MousePosition);
            Gavaghan.Geodesy.GlobalCoordinates targetGeo = new Gavaghan.Geodesy.GlobalCoordinates(new Gavaghan.Geodesy.Angle(Position[1]), new Gavaghan.Geodesy.Angle(Position[0]));

            string Decimals = "00";
            if (ppi.RadarInfo.Frequency > 10e9) Decimals = "0";
            LblRadar.Content = ppi.RadarInfo.Name.Replace("_", "__");
            LblFreq.Content = (ppi.RadarInfo.Frequency / 1e9).ToString("0." + Decimals) + " GHz (" + ppi.RadarInfo.Band + ")";
            // For sources whose name starts with "GOES", the altitude is shown with no decimals
            // and a "km" suffix. Others get one decimal and "m". Only the text changes; the summed
            // value is not converted.
            if(ppi.RadarInfo.Name.StartsWith("GOES"))
                LblRadarAlt.Content = (ppi.RadarInfo.AltitudeMSL + ppi.RadarInfo.AntennaHeightAGL).ToString("0") + " km";
            else
                LblRadarAlt.Content = (ppi.RadarInfo.AltitudeMSL + ppi.RadarInfo.AntennaHeightAGL).ToString("0.0") + " m";
            LblRadarLat.Content = ppi.RadarInfo.Latitude.ToString("0.000000");
            LblRadarLon.Content = ppi.RadarInfo.Longitude.ToString("0.000000");
            LblVolumeTime.Content = rv.GetStartTime().ToString("yyyy/MM/dd' 'HH:mm:ss' ''Z'");
            LblScanType.Content = "GRID " + (ppi.AltitudeMSL / 1000).ToString("0.0") + "km";
            LblSweepTime.Content = ppi.GetStartTime().ToString("yyyy/MM/dd' 'HH:mm:ss' ''Z'");
            LblSweep.Content = ppi.Index.ToString();
            LblCut.Content = c.Index.ToString();

            // A null result means the cursor is off the grid. As in the tangential method, only
            // the index labels are then cleared.
            int[] Gates = ppi.CellFromCoordinates(targetGeo.Latitude.Degrees, targetGeo.Longitude.Degrees);
            if (Gates != null)
            {
                LblRay.Content = Gates[0].ToString();
                LblGate.Content = Gates[1].ToString();
                LblLblValue.Content = MousedRenderSurface.Product.Replace("_", "__") + " Value";
                if (float.IsNaN(ppi.Data[ProductCode][Gates[0], Gates[1]]))
                    LblValue.Content = "RF";
                else if (float.IsNegativeInfinity(ppi.Data[ProductCode][Gates[0], Gates[1]]))
                    LblValue.Content = "ND";
                else
                    LblValue.Content = ppi.Data[ProductCode][Gates[0], Gates[1]].ToString("0.00") + " " + ppi.Units[MousedRenderSurface.Product];
            }
            else
            {
                LblRay.Content = "";
                LblGate.Content = "";
            }
        }
        /// <summary>
        /// The wheel delta becomes a zoom factor: a standard notch of 120 gives -0.2. Magnitudes
        /// above 0.5 are scaled back to exactly 0.5, so a delta of 600 gives -1.0, which becomes
        /// -0.5. The active tool decides whether the viewport zooms around the cursor, but it
        /// always receives the wheel event, and every surface is re-rendered afterwards.
        /// </summary>
        private void RenderSurface_MouseWheel(object sender, MouseWheelEventArgs e)
        {
            // The position is taken relative to the sender control so that the zoom stays centred
            // on the cursor.
            Point mousePos = e.GetPosition((System.Windows.IInputElement)sender); //Position within the control, useful for zooming
            double factor = e.Delta / -600.0;
            if(Math.Abs(factor) > 0.5)
            {
                factor *= (1 / (Math.Abs(factor) / 0.5));
            }

            if (Tools.Tool.AllowMouseWheel())
                MousedRenderSurface.viewport.Zoom(MousedRenderSurface.GetSelectedDatasetType(), MousedRenderSurface.GetClientSize(), mousePos, factor);

            Tools.Tool.MouseWheel(e, ((Control)sender).Tag as GURU2.Rendering.RenderSurface);


            Renderer.RerenderAll();
        }
        private void RenderSurface_MouseEnter(object sender, EventArgs e)
        {
            // The control's TabIndex is used as the index into RenderSurfaces, so each control's
            // TabIndex must equal its surface's position in that list.
            MousedRenderSurface = RenderSurfaces[((GURU2.DirectX.D3DControl)sender).TabIndex];
            // If the left button was released while the pointer was outside, any drag in progress
            // is cancelled and the clicked surface gives up mouse capture.
            if (Mouse.LeftButton == MouseButtonState.Released)
            {
                DisplayDrag = false;
                if (ClickedSurface != null)
                    ClickedSurface.control.ReleaseMouseCapture();
            }

            Tools.Tool.MouseEnter(e, ((Control)sender).Tag as GURU2.Rendering.RenderSurface);
        }
        private void RenderSurface_MouseLeave(object sender, EventArgs e)
        {
            // MousedRenderSurface is only cleared when the control being left is the current one.
            // A Leave that arrives after another surface's Enter therefore does not wipe the newer
            // value.
            if (MousedRenderSurface != null && ((GURU2.DirectX.D3DControl)sender).TabIndex == MousedRenderSurface.control.TabIndex)
            {
                MousedRenderSurface = null;
            }

            // The cursor indicators are cleared on every leave, whichever surface was current.
            ClearMouseIndicators();

            Tools.Tool.MouseLeave(e, ((Control)sender).Tag as GURU2.Rendering.RenderSurface);

        }
        private void DataGrid_Drop(object sender, DragEventArgs e)
        {
            // The FileDrop data is an array of paths, which is queued on fld together with the
            // true flag.
            string[] droppedFiles = (string[])e.Data.GetData(DataFormats.FileDrop);
            fld.QueueFiles(droppedFiles, true);
        }
        
        public void UpdateStatusLabel(string text)
        {
            // BeginInvoke posts the update asynchronously, so this method can be called from any
            // thread and returns before the label changes.
            this.Dispatcher.BeginInvoke(new UpdateStatusLabel_Delegate(UpdateStatusLabel_Threadsafe), new object[] { text });
        }
        private void UpdateStatusLabel_Threadsafe(string text)
        {
            this.StatusLabel.Content = text;
        }
        public void UpdateLabel(Label lbl, string text)
        {
            // This works like UpdateStatusLabel but can target any label. The label and text are
            // packed into the argument array in the delegate's order.
            this.Dispatcher.BeginInvoke(new UpdateLabel_Delegate(UpdateLabel_Threadsafe), new object[] { lbl, text });
        }
        public void UpdateLabel_Threadsafe(Label lbl, string text)
        {
            lbl.Content = text;
        }
        public void DataFilesLoaded(Dictionary<string, List<DataFile>> DataFiles)
        {
            // Loaded files may arrive from a worker thread, so the handling is posted to the UI
            // dispatcher and runs there later.
            this.Dispatcher.BeginInvoke(new DataFilesLoaded_Delegate(DataFilesLoaded_Threadsafe), new object[] { DataFiles });

        }
        /// <summary>
        /// Each key names a group of files. If no eligible analysis series exists for a key, a new
        /// series is created, its first binding is attached to every visible surface that has none,
        /// and that binding becomes the selected one. Otherwise the files are queued in ToIngest
        /// under that key. The overlay is refreshed once after all keys are processed.
        /// </summary>
        private void DataFilesLoaded_Threadsafe(Dictionary<string, List<DataFile>> DataFiles)
        {
            foreach (KeyValuePair<string, List<DataFile>> kvp in DataFiles)
            {
                List<DataSeries> EligibleSeries = DataManager.GetEligibleAnalysisSeries(kvp.Key);
                if(EligibleSeries.Count() == 0)
                {
                    DataSeries ds = DataManager.CreateAnalysisDataSeries(kvp.Key, kvp.Value, this);
                    // The bound i = Rows * Columns is computed once, so a 2×3 layout visits
                    // surfaces 0 through 5, and surfaces already bound are left as they are.
                    for (int i = this.Rows * this.Columns, j = 0; j < i; j++) //Sets eligible render surfaces with this DataSeries binding
                    {
                        if (RenderSurfaces[j].dataBinding == null)
                            RenderSurfaces[j].SetDataBinding(ds.Bindings[0]);
                    }
                    // The new series' first binding is selected even when no surface was free to
                    // take it.
                    DataManager.SetSelectedDataBinding(ds.Bindings[0]);
                }
                else
                {
                    // A first entry for a key stores the list itself. A later entry concatenates
                    // into a new list, so earlier queued files are kept ahead of the new ones.
                    if (!ToIngest.ContainsKey(kvp.Key))
                        ToIngest.Add(kvp.Key, kvp.Value);
                    else
                        ToIngest[kvp.Key] = ToIngest[kvp.Key].Concat(kvp.Value).ToList();
                }
            }

            // The data-series overlay is refreshed after all groups are handled, whether they
            // created new series or were queued.
            RefreshDataSeriesOverlay();
        }
    }
}

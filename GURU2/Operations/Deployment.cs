/*
 * Keeps the deployed field instruments (radars, mesonet and non-mesonet vehicles, pods) and
 * dual-Doppler regions in static lists, and keeps three things in step with them: dot and label
 * geometry for the GPU, a Deployment.cfg text file, and per-viewport drawing. Each add or remove
 * method edits a list, then calls UpdateGeometry to rebuild the geometry and SaveToFile to rewrite
 * the file, so callers need no follow-up call. Loading goes the other way: lines are split on
 * commas and passed by their first field to each type's FromString or FromString2 parser.
 * RenderDeployedInstrument draws only from the geometry fields, never from the lists.
 */
using System;
using GURU2.Data;
using GURU2.Rendering;
using GURU2.Utilities;
using SlimDX.Direct3D11;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows;
using GURU2.Tools;

namespace GURU2.Operations {
    /// <summary>
    /// Static, so all viewports and callers share one deployment state; nothing here locks, so the
    /// lists and geometry fields are read and replaced with no synchronisation.
    /// </summary>
    public static class Deployment {
        /// <summary>
        /// This is a list of all deployment geometry that currently exists.  It can be cleared to
        /// remove all deployment geometry.
        /// </summary>
        public static List<DeployedRadar> Radars = new List<DeployedRadar>();
        /// <summary>
        /// Like Radars, list order is the order written by SaveToFile and the order RemoveLast
        /// removes from.
        /// </summary>
        public static List<DeployedMesonet> Mesonets = new List<DeployedMesonet>();
        public static List<DeployedPod> Pods = new List<DeployedPod>();
        public static List<DeployedNonmesonet> Nonmesonets = new List<DeployedNonmesonet>();
        /// <summary>
        /// Dual regions are matched to radars by object reference (see DualExists and
        /// RemoveOrphanDuals), so they stay linked only while those exact radar instances remain in
        /// Radars.
        /// </summary>
        public static List<DualDopplerRegion> Duals = new List<DualDopplerRegion>();

        /// <summary>
        /// Read by DrawOverlay each time a viewport draws; clearing a flag only skips drawing and
        /// leaves the lists, the geometry and the file unchanged.
        /// </summary>
        public static bool RenderRadars = true;
        public static bool RenderDuals = true;
        public static bool RenderMesonetVehicles = true;
        public static bool RenderTransects = true;
        public static bool RenderDeployableMesonet = true;
        public static bool RenderNonmesonetVehicles = true;

        /// <summary>
        /// Compares radar references, not names or positions, and order matters: a region built
        /// from (B, A) does not match an existing (A, B).
        /// </summary>
        public static bool DualExists(DualDopplerRegion DD) {
            for (int i = 0; i < Duals.Count; i++)
                if ((object)Duals[i].RadarA == (object)DD.RadarA && (object)Duals[i].RadarB == (object)DD.RadarB) return true;
            return false;
        }

        /// <summary>
        /// Matches when the radar's Name occurs anywhere inside SensorName, so a radar named "R1"
        /// is found for the sensor "R1-low"; the first such radar in list order wins, and null
        /// means none matched.
        /// </summary>
        public static DeployedRadar GetRadar(string SensorName) {
            foreach (DeployedRadar DR in Radars)
                if (SensorName.Contains(DR.Name)) return DR;
            return null;
        }

        /// <summary>
        /// Finds an instrument of the list chosen by SystemMessageType by exact name and updates
        /// it, or appends a new one when none is found.
        /// </summary>
        public static void AddOrUpdateItem(int SystemMessageType, string Name, double Latitude, double Longitude, bool ForceAdd = false) {
            DeployedInstrument item;
            int Index = -1;
            switch (SystemMessageType) {
                case 3: //Radar
                    // Matching is by exact name. With ForceAdd set, a new instrument is created
                    // and appended even when a match exists, so the list may then hold two
                    // entries with that name.
                    Index = Radars.Select(x => x.Name).ToList().IndexOf(Name);
                    // On update, only name and position are overwritten; the existing instance
                    // keeps its SequenceNumber, heading, pulse and label offset.
                    if (Index > -1 && ForceAdd == false) item = Radars[Index];
                    else item = new DeployedRadar();
                    item.Name = Name;
                    item.Latitude = Latitude;
                    item.Longitude = Longitude;
                    // An updated instance is already in the list, so only a freshly made one is
                    // appended; appending the found one again would put the same reference in the
                    // list twice.
                    if (Index == -1 || ForceAdd) Radars.Add(item as DeployedRadar);
                    break;
                case 4: //EasyMobile
                    Index = Pods.Select(x => x.Name).ToList().IndexOf(Name);
                    if (Index > -1 && ForceAdd == false) item = Pods[Index];
                    else item = new DeployedPod();
                    item.Name = Name;
                    item.Latitude = Latitude;
                    item.Longitude = Longitude;
                    if (Index == -1 || ForceAdd) Pods.Add(item as DeployedPod);
                    break;
                case 7: //Mesonet
                    Index = Mesonets.Select(x => x.Name).ToList().IndexOf(Name);
                    if (Index > -1 && ForceAdd == false) item = Mesonets[Index];
                    else item = new DeployedMesonet();
                    item.Name = Name;
                    item.Latitude = Latitude;
                    item.Longitude = Longitude;
                    if (Index == -1 || ForceAdd) Mesonets.Add(item as DeployedMesonet);
                    break;
                case 9: //Nonmesonet
                    Index = Nonmesonets.Select(x => x.Name).ToList().IndexOf(Name);
                    if (Index > -1 && ForceAdd == false) item = Nonmesonets[Index];
                    else item = new DeployedNonmesonet();
                    item.Name = Name;
                    item.Latitude = Latitude;
                    item.Longitude = Longitude;
                    if (Index == -1 || ForceAdd) Nonmesonets.Add(item as DeployedNonmesonet);
                    break;
            }

            // Runs for every type code, including one that matches no case, so an unknown code
            // changes no list but still rebuilds geometry and rewrites the file.
            UpdateGeometry();
            SaveToFile();
        }

        /// <summary>
        /// Unlike AddOrUpdateItem, always creates and appends a new instrument without looking for
        /// an existing name, so repeated calls give entries with the same name but distinct
        /// sequence numbers for radars.
        /// </summary>
        public static void AddItem(AnnotationCreationType type, string Name, double Latitude, double Longitude) {
            DeployedInstrument item;
            switch (type) {
                case AnnotationCreationType.Radar:
                    item = new DeployedRadar();
                    item.Name = Name;
                    item.Latitude = Latitude;
                    item.Longitude = Longitude;
                    Radars.Add(item as DeployedRadar);
                    break;
                case AnnotationCreationType.Mesonet:
                    item = new DeployedMesonet();
                    item.Name = Name;
                    item.Latitude = Latitude;
                    item.Longitude = Longitude;
                    Mesonets.Add(item as DeployedMesonet);
                    break;
                case AnnotationCreationType.Nonmesonet:
                    item = new DeployedNonmesonet();
                    item.Name = Name;
                    item.Latitude = Latitude;
                    item.Longitude = Longitude;
                    Nonmesonets.Add(item as DeployedNonmesonet);
                    break;
                case AnnotationCreationType.Pod:
                    item = new DeployedPod();
                    item.Name = Name;
                    item.Latitude = Latitude;
                    item.Longitude = Longitude;
                    Pods.Add(item as DeployedPod);
                    break;
            }

            UpdateGeometry();
            SaveToFile();
        }

        /// <summary>
        /// Removes the most recently appended instrument of the given kind and returns its name, or
        /// null when that list was empty or the type matches no case.
        /// </summary>
        public static string RemoveLast(AnnotationCreationType type) {
            string RemovedName = null;
            switch (type) {
                case AnnotationCreationType.Radar:
                    if (Radars.Count > 0) RemovedName = Radars[Radars.Count - 1].Name;
                    // Take with a count of -1 yields an empty sequence, so an empty list stays
                    // empty instead of throwing; the field is replaced by a new list rather than
                    // changed in place.
                    Radars = Radars.Take(Radars.Count - 1).ToList();
                    break;
                case AnnotationCreationType.Mesonet:
                    if (Mesonets.Count > 0) RemovedName = Mesonets[Mesonets.Count - 1].Name;
                    Mesonets = Mesonets.Take(Mesonets.Count - 1).ToList();
                    break;
                case AnnotationCreationType.Nonmesonet:
                    if (Nonmesonets.Count > 0) RemovedName = Nonmesonets[Nonmesonets.Count - 1].Name;
                    Nonmesonets = Nonmesonets.Take(Nonmesonets.Count - 1).ToList();
                    break;
                case AnnotationCreationType.Pod:
                    if (Pods.Count > 0) RemovedName = Pods[Pods.Count - 1].Name;
                    Pods = Pods.Take(Pods.Count - 1).ToList();
                    break;
            }

            UpdateGeometry();
            SaveToFile();

            return RemovedName;
        }

        /// <summary>
        /// Also clears Duals, which the per-type removals leave alone apart from RemoveRadar's
        /// orphan pass.
        /// </summary>
        public static void RemoveAll() {
            Radars.Clear();
            Duals.Clear();
            Mesonets.Clear();
            Nonmesonets.Clear();
            Pods.Clear();

            UpdateGeometry();
            SaveToFile();
        }

        /// <summary>
        /// List.Remove drops only the first entry equal to pod and does nothing when it is absent;
        /// geometry and file are refreshed either way.
        /// </summary>
        public static void RemoveItem(DeployedPod pod) {
            Pods.Remove(pod);

            UpdateGeometry();
            SaveToFile();
        }

        /// <summary>
        /// Keeps only instruments whose Name differs from name character by character
        /// (case-sensitive), so every entry with that name is removed; name must not be null, since
        /// SequenceEqual throws on a null argument.
        /// </summary>
        public static void RemoveMesonet(string name) {
            Mesonets = Mesonets.Where(x => !x.Name.SequenceEqual(name)).ToList();

            UpdateGeometry();
            SaveToFile();
        }

        public static void RemoveNonmesonet(string name) {
            Nonmesonets = Nonmesonets.Where(x => !x.Name.SequenceEqual(name)).ToList();

            UpdateGeometry();
            SaveToFile();
        }

        public static void RemovePod(string name) {
            Pods = Pods.Where(x => !x.Name.SequenceEqual(name)).ToList();

            UpdateGeometry();
            SaveToFile();
        }

        public static void RemoveRadar(string name) {
            Radars = Radars.Where(x => !x.Name.SequenceEqual(name)).ToList();
            // Runs before UpdateGeometry so that no dual region whose radar was just removed has
            // its geometry regenerated.
            RemoveOrphanDuals();

            UpdateGeometry();
            SaveToFile();
        }

        /// <summary>
        /// Drops each dual region whose RadarA or RadarB is no longer in Radars and reports whether
        /// any were dropped; it neither rebuilds geometry nor saves, so callers do that.
        /// </summary>
        public static bool RemoveOrphanDuals() {
            bool RemovedAny = false;
            for (int i = 0; i < Duals.Count; i++) {
                DualDopplerRegion DD = Duals[i];
                if (!Radars.Contains(DD.RadarA) || !Radars.Contains(DD.RadarB)) {
                    RemovedAny = true;
                    Duals.RemoveAt(i);
                    // Stepping back keeps the element that shifted down into slot i from being
                    // skipped: with regions [ok, orphan, orphan], removing index 1 moves the next
                    // region to 1, i falls to 0, and the loop's i++ checks index 1 again.
                    i--;
                }
            }
            return RemovedAny;
        }

        /// <summary>
        /// Rebuilds the four dot and label geometry pairs, each kind with its own marker shape and
        /// colour, then asks every dual region to rebuild its own geometry.
        /// </summary>
        public static void UpdateGeometry() {
            UpdateDottedLabelGeometry(Radars.Select(x => (DeployedInstrument)x).ToList(), PolygonDefinitionType.Triacontagon, System.Drawing.Color.Blue, App.BasePlaceLabelFontSize, ref RadarDots, ref RadarLabels);
            UpdateDottedLabelGeometry(Mesonets.Select(x => (DeployedInstrument)x).ToList(), PolygonDefinitionType.Rhombus, System.Drawing.Color.ForestGreen, App.BasePlaceLabelFontSize, ref MesonetDots, ref MesonetLabels);
            UpdateDottedLabelGeometry(Nonmesonets.Select(x => (DeployedInstrument)x).ToList(), PolygonDefinitionType.Square, System.Drawing.Color.DarkOrange, App.BasePlaceLabelFontSize, ref NonmesonetDots, ref NonmesonetLabels);
            UpdateDottedLabelGeometry(Pods.Select(x => (DeployedInstrument)x).ToList(), PolygonDefinitionType.Triangle, System.Drawing.Color.Yellow, App.BasePlaceLabelFontSize, ref PodDots, ref PodLabels);
            foreach (DualDopplerRegion DD in Duals)
                DD.GenerateGeometry();
            // Called last, so the redraw sees the geometry just swapped in above.
            Renderer.RerenderAll();
        }

        /// <summary>
        /// Builds dot and label GPU geometry for one kind of instrument and stores it in the given
        /// ref fields, disposing whatever those fields held before.
        /// </summary>
        public static void UpdateDottedLabelGeometry(List<DeployedInstrument> Instruments, PolygonDefinitionType Shape, System.Drawing.Color DotColor, float FontSize, ref PolygonGeometry DotGeometry, ref PlaceLabelGeometry LabelGeometry) {
            // With no instruments the old geometry is disposed and the fields set to null, which
            // is what makes RenderDeployedInstrument skip this kind.
            if (Instruments.Count == 0) {
                if (DotGeometry != null) DotGeometry.Dispose();
                DotGeometry = null;
                if (LabelGeometry != null) LabelGeometry.Dispose();
                LabelGeometry = null;
                return;
            }

            //Generate the dots.
            List<PolygonDefinition> PolyDefs = new List<PolygonDefinition>();
            // Each instrument gets four polygons of one shape at sizes -8, -7, -5 and -4, coloured
            // black, light gray, black and the kind's colour, so three instruments give twelve
            // definitions; the triangle generator takes a single size argument.
            foreach (DeployedInstrument DI in Instruments) {
                switch (Shape) {
                    case PolygonDefinitionType.Triacontagon:
                        PolyDefs.Add(PolygonDefinition.GenerateTriacontagon(DI.Latitude, DI.Longitude, -8, -8, System.Drawing.Color.Black, 0, 0));
                        PolyDefs.Add(PolygonDefinition.GenerateTriacontagon(DI.Latitude, DI.Longitude, -7, -7, System.Drawing.Color.LightGray, 0, 0));
                        PolyDefs.Add(PolygonDefinition.GenerateTriacontagon(DI.Latitude, DI.Longitude, -5, -5, System.Drawing.Color.Black, 0, 0));
                        PolyDefs.Add(PolygonDefinition.GenerateTriacontagon(DI.Latitude, DI.Longitude, -4, -4, DotColor, 0, 0));
                        break;
                    case PolygonDefinitionType.Rhombus:
                        PolyDefs.Add(PolygonDefinition.GenerateRhombus(DI.Latitude, DI.Longitude, -8, -8, System.Drawing.Color.Black, 0, 0, 0));
                        PolyDefs.Add(PolygonDefinition.GenerateRhombus(DI.Latitude, DI.Longitude, -7, -7, System.Drawing.Color.LightGray, 0, 0, 0));
                        PolyDefs.Add(PolygonDefinition.GenerateRhombus(DI.Latitude, DI.Longitude, -5, -5, System.Drawing.Color.Black, 0, 0, 0));
                        PolyDefs.Add(PolygonDefinition.GenerateRhombus(DI.Latitude, DI.Longitude, -4, -4, DotColor, 0, 0, 0));
                        break;
                    case PolygonDefinitionType.Square:
                        PolyDefs.Add(PolygonDefinition.GenerateSquare(DI.Latitude, DI.Longitude, -8, -8, System.Drawing.Color.Black, 0, 0));
                        PolyDefs.Add(PolygonDefinition.GenerateSquare(DI.Latitude, DI.Longitude, -7, -7, System.Drawing.Color.LightGray, 0, 0));
                        PolyDefs.Add(PolygonDefinition.GenerateSquare(DI.Latitude, DI.Longitude, -5, -5, System.Drawing.Color.Black, 0, 0));
                        PolyDefs.Add(PolygonDefinition.GenerateSquare(DI.Latitude, DI.Longitude, -4, -4, DotColor, 0, 0));
                        break;
                    case PolygonDefinitionType.Triangle:
                        PolyDefs.Add(PolygonDefinition.GenerateTriangle(DI.Latitude, DI.Longitude, -8, System.Drawing.Color.Black, 0, 0, 0));
                        PolyDefs.Add(PolygonDefinition.GenerateTriangle(DI.Latitude, DI.Longitude, -7, System.Drawing.Color.LightGray, 0, 0, 0));
                        PolyDefs.Add(PolygonDefinition.GenerateTriangle(DI.Latitude, DI.Longitude, -5, System.Drawing.Color.Black, 0, 0, 0));
                        PolyDefs.Add(PolygonDefinition.GenerateTriangle(DI.Latitude, DI.Longitude, -4, DotColor, 0, 0, 0));
                        break;
                }
            }
            // A Shape value matching no case leaves PolyDefs empty, yet a geometry object is still
            // built from it.
            PolygonGeometry newDotGeometry = new PolygonGeometry(PolyDefs);

            //Generate the labels.
            List<double[]> Latlons = new List<double[]>();
            List<float> FontSizes = new List<float>();
            List<string> Strings = new List<string>();
            List<double> LabelOffsetDegrees = new List<double>();
            List<double> LabelOffsetPixels = new List<double>();
            foreach (DeployedInstrument DI in Instruments) {
                // Pairs are stored longitude first, then latitude.
                Latlons.Add(new double[] { DI.Longitude, DI.Latitude });
                FontSizes.Add(FontSize);
                Strings.Add(DI.Name);
                LabelOffsetDegrees.Add(DI.LabelOffset);
                // The five lists are parallel, one entry per instrument; the pixel offset always
                // uses the app-wide base label size, not the FontSize argument.
                LabelOffsetPixels.Add(App.BasePlaceLabelFontSize);
            }
            PlaceLabelGeometry newLabelGeometry = Renderer.OpenSans.labelFactory.GeneratePlaceLabelVBO(Latlons, FontSizes, Strings, LabelOffsetDegrees, LabelOffsetPixels);

            //Swap the new geometry in
            PolygonGeometry oldDotGeometry = DotGeometry;
            PlaceLabelGeometry oldLabelGeometry = LabelGeometry;
            DotGeometry = newDotGeometry;
            LabelGeometry = newLabelGeometry;

            //Dispose the old geometry
            if (oldDotGeometry != null) oldDotGeometry.Dispose();
            if (oldLabelGeometry != null) oldLabelGeometry.Dispose();
        }

        /// <summary>
        /// Rewrites the whole file in the order radars, mesonets, non-mesonets, duals, pods, one
        /// ToString line per object; loading does not depend on that order, since each line carries
        /// its own keyword.
        /// </summary>
        public static void SaveToFile() {
            string OutputFile = ApplicationData.Folders["Configuration"] + "Deployment.cfg";
            // FileMode.Create truncates an existing file, so entries that are no longer in the
            // lists disappear from it.
            StreamWriter sw = new StreamWriter(new FileStream(OutputFile, FileMode.Create));
            for (int i = 0; i < Radars.Count; i++) sw.WriteLine(Radars[i].ToString());
            for (int i = 0; i < Mesonets.Count; i++) sw.WriteLine(Mesonets[i].ToString());
            for (int i = 0; i < Nonmesonets.Count; i++) sw.WriteLine(Nonmesonets[i].ToString());
            for (int i = 0; i < Duals.Count; i++) sw.WriteLine(Duals[i].ToString());
            for (int i = 0; i < Pods.Count; i++) sw.WriteLine(Pods[i].ToString());
            sw.Close();
        }

        /// <summary>
        /// Overwrites the deployment file with supplied text without parsing it or touching the
        /// in-memory lists.
        /// </summary>
        public static void ReplaceFile(string FileContents) {
            string OutputFile = ApplicationData.Folders["Configuration"] + "Deployment.cfg";
            StreamWriter sw = new StreamWriter(new FileStream(OutputFile, FileMode.Create));
            // Turns the two-character escapes backslash-r and backslash-n into real
            // carriage-return and line-feed characters, so text that carried escaped newlines is
            // written out as separate lines.
            sw.Write(FileContents.Replace("\\r", "\r").Replace("\\n", "\n"));
            sw.Close();
        }

        public static void LoadFromFile() {
            LoadFromFile(ApplicationData.Folders["Configuration"] + "Deployment.cfg");
        }

        /// <summary>
        /// A missing file returns at once and leaves the current lists as they are; otherwise all
        /// five lists are emptied and refilled from its lines.
        /// </summary>
        public static void LoadFromFile(string FilePath) {
            if (!File.Exists(FilePath)) return;
            Radars.Clear();
            Mesonets.Clear();
            Nonmesonets.Clear();
            Duals.Clear();
            Pods.Clear();

            string[] Lines = File.ReadAllLines(FilePath);

            // Geometry is not rebuilt here, so the dot and label fields keep showing the previous
            // contents until UpdateGeometry is called.
            ProcessDeploymentLines(Lines);
        }

        public static void LoadFromFileContents(string contents) {
            Radars.Clear();
            Mesonets.Clear();
            Nonmesonets.Clear();
            Duals.Clear();
            Pods.Clear();

            // Splits on line feeds only and drops empty lines; a carriage return left by CRLF text
            // stays on the end of each line's last field.
            string[] Lines = contents.Split(new char[] { '\n' }, StringSplitOptions.RemoveEmptyEntries);

            ProcessDeploymentLines(Lines);
        }

        private static void ProcessDeploymentLines(string[] Lines) {
            for (int i = 0; i < Lines.Length; i++) {
                string[] Elements = Lines[i].Split(',');
                // The first comma-separated field picks the parser; blank lines and unknown
                // keywords match no case and are skipped, and a parser that returns null also
                // skips its line.
                switch (Elements[0]) {
                    case "RADAR":
                        DeployedRadar Radar = DeployedRadar.FromString(Elements);
                        if (Radar != null) Radars.Add(Radar);
                        break;
                    case "MESONET":
                        DeployedMesonet Mesonet = DeployedMesonet.FromString(Elements);
                        if (Mesonet != null) Mesonets.Add(Mesonet);
                        break;
                    case "NONMESONET":
                        DeployedNonmesonet Nonmesonet = DeployedNonmesonet.FromString(Elements);
                        if (Nonmesonet != null) Nonmesonets.Add(Nonmesonet);
                        break;
                    case "POD":
                        DeployedPod Pod = DeployedPod.FromString(Elements);
                        if (Pod != null) Pods.Add(Pod);
                        break;
                    
                    // The keywords ending in 2 are the newer format, which ToString writes for
                    // radars and which also carries a label offset.
                    case "RADAR2":
                        Radar = DeployedRadar.FromString2(Elements);
                        if (Radar != null) Radars.Add(Radar);
                        break;
                    case "MESONET2":
                        Mesonet = DeployedMesonet.FromString2(Elements);
                        if (Mesonet != null) Mesonets.Add(Mesonet);
                        break;
                    case "NONMESONET2":
                        Nonmesonet = DeployedNonmesonet.FromString2(Elements);
                        if (Nonmesonet != null) Nonmesonets.Add(Nonmesonet);
                        break;
                    case "POD2":
                        Pod = DeployedPod.FromString2(Elements);
                        if (Pod != null) Pods.Add(Pod);
                        break;

                    // Dual regions are added exactly as parsed; nothing here checks that their
                    // radars exist in Radars.
                    case "DUAL":
                        DualDopplerRegion DD = DualDopplerRegion.FromString(Elements);
                        if (DD != null) Duals.Add(DD);
                        break;
                    case "DUAL2":
                        DD = DualDopplerRegion.FromString2(Elements);
                        if (DD != null) Duals.Add(DD);
                        break;
                }
            }
        }

        /// <summary>
        /// Called on every viewport when it needs to render.
        /// </summary>
        public static void DrawOverlay(RenderSurface RenderSurface) {
            // Drawing order is dual regions, pods, mesonets, non-mesonets and radars last, so
            // radar dots and labels are drawn after all the others.
            if (RenderDuals) DualDopplerRegion.DrawOverlay(RenderSurface);
            if (RenderDeployableMesonet) RenderDeployedInstrument(RenderSurface, ref PodDots, ref PodLabels);
            if (RenderMesonetVehicles) RenderDeployedInstrument(RenderSurface, ref MesonetDots, ref MesonetLabels);
            if (RenderNonmesonetVehicles) RenderDeployedInstrument(RenderSurface, ref NonmesonetDots, ref NonmesonetLabels);
            if (RenderRadars) RenderDeployedInstrument(RenderSurface, ref RadarDots, ref RadarLabels);
        }

        /// <summary>
        /// Issues one point-list draw for a kind's dots and one for its labels, skipping either
        /// that is null; the ref parameters are only read, never reassigned.
        /// </summary>
        private static void RenderDeployedInstrument(RenderSurface RenderSurface, ref PolygonGeometry Dots, ref PlaceLabelGeometry Labels) {
            //Draw the dot
            if (Dots != null) {
                // The meters-per-point value comes from the viewport's GeoPPI scale and is set
                // before the dot pass on every call, so dot size follows the current zoom.
                Renderer.TXT_MetersPerPoint.Set((float)RenderSurface.viewport.GetScale(DatasetLayerType.GeoPPI));
                Renderer.device.ImmediateContext.InputAssembler.PrimitiveTopology = PrimitiveTopology.PointList;
                Renderer.device.ImmediateContext.InputAssembler.InputLayout = Renderer.TXT_GeographicalEllipseInputLayout;
                Renderer.device.ImmediateContext.InputAssembler.SetVertexBuffers(0, new VertexBufferBinding(Dots.VertexBuffer, Dots.VertexSize, 0));
                Renderer.TXT_RenderGeographicalEllipseFill.GetPassByIndex(0).Apply(Renderer.device.ImmediateContext);
                Renderer.device.ImmediateContext.Draw(Dots.VertexCount, 0);
            }
            //Draw the label
            if (Labels != null) {
                // The label pass needs its own input layout, since label vertices differ from dot
                // vertices, and so it resets topology and layout rather than relying on the dot
                // pass.
                Renderer.device.ImmediateContext.InputAssembler.PrimitiveTopology = SlimDX.Direct3D11.PrimitiveTopology.PointList;
                Renderer.device.ImmediateContext.InputAssembler.InputLayout = Renderer.TXT_GeographicalInputLayout;
                Renderer.device.ImmediateContext.InputAssembler.SetVertexBuffers(0, new VertexBufferBinding(Labels.VertexBuffer, Labels.VertexSize, 0));
                // Labels are drawn with a white fill and a black border, the same for every
                // instrument kind.
                Renderer.TXT_FillColor.Set(new SlimDX.Vector4(1.0f, 1, 1, 1));
                Renderer.TXT_BorderColor.Set(new SlimDX.Vector4(0.0f, 0, 0, 1));
                Renderer.ExecuteTechnique(Renderer.TXT_RenderGeographicalText, Labels.VertexCount);
            }
        }

        //DOTS and LABELS
        public static PolygonGeometry RadarDots = null;
        /// <summary>
        /// The geometry fields, like RadarDots, are null whenever their list was empty at the last
        /// UpdateGeometry, and are replaced only inside UpdateDottedLabelGeometry.
        /// </summary>
        public static PolygonGeometry MesonetDots = null;
        public static PolygonGeometry NonmesonetDots = null;
        public static PolygonGeometry PodDots = null;
        public static PlaceLabelGeometry RadarLabels = null;
        public static PlaceLabelGeometry MesonetLabels = null;
        public static PlaceLabelGeometry NonmesonetLabels = null;
        public static PlaceLabelGeometry PodLabels = null;
        /// <summary>
        /// A cache for acquiring station names from station exist data tables.
        /// </summary>
        public static Dictionary<long, string> ALPACAS_Names = new Dictionary<long, string>();
        /// <summary>
        /// Keyed by a long and holding strings, like ALPACAS_Names above.
        /// </summary>
        public static Dictionary<long, string> ALPACAS_Deployments = new Dictionary<long, string>();
    }

    /// <summary>
    /// Common fields for every deployed kind; negative infinity in the position fields marks a
    /// value that has not been set.
    /// </summary>
    public abstract class DeployedInstrument {
        /// <summary>
        /// An integer that uniquely identifies this geometry. New geometry gets the next consecutive integer.  Deleted geometry
        /// leaves a gap.
        /// </summary>
        public int SequenceNumber = -1;

        /// <summary>
        /// The name of the instrument.
        /// </summary>
        public string Name = "";

        /// <summary>
        /// The position of the instrument.  It is not a list, unlike Polyline geometry.
        /// </summary>
        public double Latitude = double.NegativeInfinity;
        /// <summary>
        /// Longitude shares the negative-infinity "unset" marker with Latitude; Altitude is not
        /// written by any ToString shown here.
        /// </summary>
        public double Longitude = double.NegativeInfinity;
        public double Altitude = double.NegativeInfinity;

        /// <summary>
        /// The time that GURU last acquired a position on this deployed instrument.
        /// </summary>
        public int FixTime = 0;

        /// <summary>
        /// The offset in degrees that the label is offset from the center of the instrument
        /// </summary>
        public double LabelOffset = 0;

        /// <summary>
        /// Protected, so only subclasses such as DeployedRadar can construct one.
        /// </summary>
        protected DeployedInstrument() {
        }

        /// <summary>
        /// Each subclass must supply the comma-separated line that SaveToFile writes and that its
        /// FromString parsers read back.
        /// </summary>
        public abstract override string ToString();
    }

    /// <summary>
    /// Adds radar-only fields (heading, pulse, Nyquist values) and its own sequence counter to the
    /// shared instrument fields.
    /// </summary>
    public class DeployedRadar : DeployedInstrument {

        /// <summary>
        /// Degrees+Syn/NonSyn, or -? if not present or -∞ if this should not be used as a dual doppler radar
        /// </summary>
        public double Heading = double.NegativeInfinity;

        /// <summary>
        /// Pulse count the radar is currently sending, 0 for to dual pol.
        /// </summary>
        public int Pulse = 0;

        /// <summary>
        /// Include the DualDoppler data item if it is being used as part of a dual doppler solution
        /// </summary>
        public double Nyquist1 = double.NegativeInfinity;
        public double Nyquist2 = double.NegativeInfinity;
        public string DualString = "";
        /// <summary>
        /// The DualDoppler arrays are for automatic geometry updates.  If you change the lat/lon of this radar geometry,
        /// any dual doppler solution will need to be recalculated.  If the Nyquist velocity is changed in retrieval devices,
        /// the DualDoppler flags need to be updated.
        /// </summary>
        public List<string> Duals = new List<string>();

        /// <summary>
        /// Shared by all radars and advanced on each construction, parsed ones included.
        /// </summary>
        private static int CurrentSequenceNumber = 1;
        /// <summary>
        /// In FromString and FromString2 the object initializer runs after this constructor, so the
        /// counter still advances but the stored number is replaced by the parsed one.
        /// </summary>
        public DeployedRadar() {
            SequenceNumber = CurrentSequenceNumber++;
        }

        /// <summary>
        /// Checks only that latitude and longitude have been set; heading and the Nyquist values
        /// play no part.
        /// </summary>
        public bool isValidDual() {
            return !(double.IsNegativeInfinity(Latitude) || double.IsNegativeInfinity(Longitude));
        }

        public static void DrawOverlay(RenderSurface RenderSurface) {
            if (RenderSurface == null) return;
            if (RenderSurface.viewport == null) return;
        }


        /// <summary>
        /// Produces "RADAR2,seq,name,lat,lon,heading,pulse,labeloffset," with a trailing comma,
        /// which FromString2 reads back field by field; a Name containing a comma would shift every
        /// later field.
        /// </summary>
        public override string ToString() {
            string rtn = "RADAR2,";
            rtn += SequenceNumber.ToString() + ",";
            rtn += Name + ",";
            // Invariant culture keeps the decimal point as '.', which matters because ',' is the
            // field separator: a culture that prints 1.5 as "1,5" would split one value into two
            // fields.
            rtn += Latitude.ToString(System.Globalization.CultureInfo.InvariantCulture) + ",";
            rtn += Longitude.ToString(System.Globalization.CultureInfo.InvariantCulture) + ",";
            rtn += Heading.ToString(System.Globalization.CultureInfo.InvariantCulture) + ",";
            rtn += Pulse.ToString() + ",";
            rtn += LabelOffset.ToString(System.Globalization.CultureInfo.InvariantCulture) + ",";
            return rtn;
        }

        /// <summary>
        /// Reads the older RADAR format, which has no label offset; any missing field or failed
        /// conversion lands in the catch and yields null, so the line is skipped.
        /// </summary>
        public static DeployedRadar FromString(string[] Elements) {
            try {
                int I = 1; //Skip past the keyword.
                DeployedRadar rtn = new DeployedRadar {
                    SequenceNumber = Convert.ToInt32(Elements[I++]),
                    Name = Elements[I++],
                    Latitude = Convert.ToDouble(Elements[I++], System.Globalization.CultureInfo.InvariantCulture),
                    Longitude = Convert.ToDouble(Elements[I++], System.Globalization.CultureInfo.InvariantCulture),
                };
                // Any heading text containing '?' becomes negative infinity; other text must parse
                // as a number, or the whole radar is rejected.
                rtn.Heading = Elements[I].Contains("?") ? double.NegativeInfinity : Convert.ToDouble(Elements[I], System.Globalization.CultureInfo.InvariantCulture);
                I++;
                rtn.Pulse = Convert.ToInt32(Elements[I++]);
                return rtn;
            } catch {
                return null;
            }
        }

        /// <summary>
        /// Reads the RADAR2 format that ToString writes, so a saved radar round-trips with its
        /// sequence number, heading, pulse and label offset.
        /// </summary>
        public static DeployedRadar FromString2(string[] Elements) {
            try {
                int I = 1; //Skip past the keyword.
                DeployedRadar rtn = new DeployedRadar {
                    SequenceNumber = Convert.ToInt32(Elements[I++]),
                    Name = Elements[I++],
                    Latitude = Convert.ToDouble(Elements[I++], System.Globalization.CultureInfo.InvariantCulture),
                    Longitude = Convert.ToDouble(Elements[I++], System.Globalization.CultureInfo.InvariantCulture),
                };
                // Both "-?" and "-∞" map to negative infinity, the value the Heading comment
                // describes as absent or not for dual-Doppler use.
                switch (Elements[I]) {
                    case "-?":
                    case "-∞":
                        rtn.Heading = double.NegativeInfinity;
                        break;
                    default:
                        // A bad heading alone does not reject the line: its parse failure is
                        // caught here and becomes negative infinity, while failures in the other
                        // fields still fall to the outer catch.
                        try {
                            rtn.Heading = Elements[I].Contains("?") ? double.NegativeInfinity : Convert.ToDouble(Elements[I], System.Globalization.CultureInfo.InvariantCulture);
                        } catch {
                            rtn.Heading = double.NegativeInfinity;
                        }
                        break;
                }
                I++;
                rtn.Pulse = Convert.ToInt32(Elements[I++]);
                // Label offset is required in this format; if it is missing, the index error makes
                // the whole radar null.
                rtn.LabelOffset = Convert.ToDouble(Elements[I++], System.Globalization.CultureInfo.InvariantCulture);
                return rtn;
            } catch {
                return null;
            }
        }

        /// <summary>
        /// Returns the first radar in Deployment.Radars with that sequence number, or null when
        /// none has it.
        /// </summary>
        public static DeployedRadar GetBySequenceNumber(int SequenceNumber) {
            List<int> SequenceNumbers = Deployment.Radars.Select(x => x.SequenceNumber).ToList();
            int I = SequenceNumbers.IndexOf(SequenceNumber);
            if (I >= 0) return Deployment.Radars[I]; else return null;
        }

        /// <summary>
        /// Exact, case-sensitive name match, unlike Deployment.GetRadar's substring match; the
        /// first radar in list order wins, and null means no radar has that name.
        /// </summary>
        public static DeployedRadar GetByName(string Name) {
            List<string> Names = Deployment.Radars.Select(x => x.Name).ToList();
            int I = Names.IndexOf(Name);
            if (I >= 0) return Deployment.Radars[I]; else return null;
        }
    }
}

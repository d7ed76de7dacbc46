/*
 * Groups the viewports of one view: a single LambertViewport, GeoVP, registered under both GeoPPI
 * and GeoGrid, plus separate CartesianViewports for PPI, RHI, Grid, GeoRHI and AirborneVertical.
 * Per-layer calls go to the viewport for that layer, and the viewports reach back through their
 * Parent to shift and rescale each other. The set also tracks the render surfaces that draw with
 * it, for rerendering and for the height cap in Zoom. Named snapshots live in SavedSets and are
 * stored in Viewports.cfg as a version int of 1 followed by each name and its six viewports.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows;
using GURU2.Data;
using GURU2.Utilities;

namespace GURU2.Rendering.Viewports
{
    public class ViewportSet
    {
        /// <summary>
        /// Next ID for live sets, starting at 1. Sets built for saving or read from the file get ID
        /// −1 and are not added to AllSets.
        /// </summary>
        private static int CurrentID = 1;
        public int ID { get; protected set; }
        public static List<ViewportSet> AllSets = new List<ViewportSet>();
        public static Dictionary<String, ViewportSet> SavedSets = new Dictionary<string, ViewportSet>();

        /// <summary>
        /// Reads entries until the end of the stream, and a version other than 1 loads nothing. Any
        /// exception, including a missing file or a name already in SavedSets, ends loading
        /// silently, and entries added before it stay.
        /// </summary>
        public static void LoadSavedViewports()
        {
            string configFile = ApplicationData.Folders["Configuration"] + "Viewports.cfg";

            try
            {
                FileStream fs = new FileStream(configFile, FileMode.Open);
                BinaryReader br = new BinaryReader(fs);

                if (br.ReadInt32() != 1)
                {
                    fs.Close();
                    return;
                }

                while (fs.Position < fs.Length)
                {
                    string setName = br.ReadString();
                    ViewportSet vs = new ViewportSet(br);

                    SavedSets.Add(setName, vs);
                }

                fs.Close();
            }
            catch
            {
            }
        }

        /// <summary>
        /// FileMode.Create truncates the file, so the whole SavedSets dictionary is rewritten each
        /// time; errors are swallowed.
        /// </summary>
        public static void StoreSavedViewports()
        {
            string configFile = ApplicationData.Folders["Configuration"] + "Viewports.cfg";

            try
            {
                FileStream fs = new FileStream(configFile, FileMode.Create);
                BinaryWriter bw = new BinaryWriter(fs);

                bw.Write(1);

                foreach (KeyValuePair<String, ViewportSet> kvp in SavedSets)
                {
                    bw.Write(kvp.Key);
                    kvp.Value.ToStream(bw);
                }

                fs.Close();
            }
            catch
            {
            }
        }

        /// <summary>
        /// Dictionary.Add throws on an existing name before anything is written. The snapshot is
        /// built with toSave set, so it gets ID −1 and stays out of AllSets.
        /// </summary>
        public void Save(string name)
        {
            SavedSets.Add(name, new ViewportSet(this, true));
            StoreSavedViewports();
        }

        /// <summary>
        /// GeoVP is the same object stored under GeoPPI and GeoGrid, so a change through either key
        /// affects both.
        /// </summary>
        public LambertViewport GeoVP = null;
        public Dictionary<DatasetLayerType, Viewport> Viewports = new Dictionary<DatasetLayerType, Viewport>();

        /// <summary>
        /// Every method below locks this set before touching it, so enumeration and the Max queries
        /// do not overlap an add or remove from another thread.
        /// </summary>
        private HashSet<RenderSurface> RenderSurfaces = new HashSet<RenderSurface>();

        /// <summary>
        /// PPI, RHI, Grid, GeoRHI and AirborneVertical each start at (0,0) with 25 m/px; only GeoVP
        /// takes the given origin and scale.
        /// </summary>
        public ViewportSet(Point origin, double MetersPerPixel)
        {
            ID = CurrentID++;
            GeoVP = new LambertViewport(this, origin, MetersPerPixel);
            Viewports.Add(DatasetLayerType.PPI, new CartesianViewport(this, new Point(0, 0), 25));
            Viewports.Add(DatasetLayerType.RHI, new CartesianViewport(this, new Point(0, 0), 25));
            Viewports.Add(DatasetLayerType.Grid, new CartesianViewport(this, new Point(0, 0), 25));
            Viewports.Add(DatasetLayerType.GeoPPI, GeoVP);
            Viewports.Add(DatasetLayerType.GeoRHI, new CartesianViewport(this, new Point(0, 0), 25));
            Viewports.Add(DatasetLayerType.GeoGrid, GeoVP);
            Viewports.Add(DatasetLayerType.AirborneVertical, new CartesianViewport(this, new Point(0, 0), 25));

            AllSets.Add(this);
        }

        /// <summary>
        /// Copies each viewport's Origin and scale into new instances tied to this set, keeping
        /// GeoVP shared under its two keys.
        /// </summary>
        protected ViewportSet(ViewportSet src, bool toSave = false)
        {
            if (!toSave) ID = CurrentID++; else ID = -1;
            GeoVP = new LambertViewport(this, src.GeoVP, toSave);
            Viewports.Add(DatasetLayerType.PPI, new CartesianViewport(this, src.Viewports[DatasetLayerType.PPI].Origin, src.Viewports[DatasetLayerType.PPI].MetersPerPixel));
            Viewports.Add(DatasetLayerType.RHI, new CartesianViewport(this, src.Viewports[DatasetLayerType.RHI].Origin, src.Viewports[DatasetLayerType.RHI].MetersPerPixel));
            Viewports.Add(DatasetLayerType.Grid, new CartesianViewport(this, src.Viewports[DatasetLayerType.Grid].Origin, src.Viewports[DatasetLayerType.Grid].MetersPerPixel));
            Viewports.Add(DatasetLayerType.GeoPPI, GeoVP);
            Viewports.Add(DatasetLayerType.GeoRHI, new CartesianViewport(this, src.Viewports[DatasetLayerType.GeoRHI].Origin, src.Viewports[DatasetLayerType.GeoRHI].MetersPerPixel));
            Viewports.Add(DatasetLayerType.GeoGrid, GeoVP);
            Viewports.Add(DatasetLayerType.AirborneVertical, new CartesianViewport(this, src.Viewports[DatasetLayerType.AirborneVertical].Origin, src.Viewports[DatasetLayerType.AirborneVertical].MetersPerPixel));
            if (!toSave) AllSets.Add(this);
        }

        /// <summary>
        /// Reads the viewports in exactly the order ToStream writes them: GeoVP, PPI, RHI, Grid,
        /// GeoRHI, AirborneVertical, three doubles each.
        /// </summary>
        public ViewportSet(BinaryReader br)
        {
            ID = -1;
            GeoVP = new LambertViewport(this, br);
            Viewports.Add(DatasetLayerType.PPI, new CartesianViewport(this, br));
            Viewports.Add(DatasetLayerType.RHI, new CartesianViewport(this, br));
            Viewports.Add(DatasetLayerType.Grid, new CartesianViewport(this, br));
            Viewports.Add(DatasetLayerType.GeoPPI, GeoVP);
            Viewports.Add(DatasetLayerType.GeoRHI, new CartesianViewport(this, br));
            Viewports.Add(DatasetLayerType.GeoGrid, GeoVP);
            Viewports.Add(DatasetLayerType.AirborneVertical, new CartesianViewport(this, br));
        }

        /// <summary>
        /// GeoPPI and GeoGrid are not written, since both are GeoVP.
        /// </summary>
        public void ToStream(BinaryWriter bw)
        {
            GeoVP.ToStream(bw);
            Viewports[DatasetLayerType.PPI].ToStream(bw);
            Viewports[DatasetLayerType.RHI].ToStream(bw);
            Viewports[DatasetLayerType.Grid].ToStream(bw);
            Viewports[DatasetLayerType.GeoRHI].ToStream(bw);
            Viewports[DatasetLayerType.AirborneVertical].ToStream(bw);
        }

        /// <summary>
        /// Only GeoVP's position and scale are taken from src. SetLocation then shifts and rescales
        /// PPI, RHI, Grid and GeoRHI relative to their current values, and the change is applied
        /// later on the UI thread.
        /// </summary>
        public void RecallFrom(ViewportSet src)
        {
            this.GeoVP.SetLocation(src.GeoVP.Origin.X, src.GeoVP.Origin.Y, src.GeoVP.MetersPerPixel);
        }

        public void AttachRenderSurface(RenderSurface sfc)
        {
            lock (this.RenderSurfaces)
            {
                if (!this.RenderSurfaces.Contains(sfc))
                    this.RenderSurfaces.Add(sfc);
            }
        }

        public void DetachRenderSurface(RenderSurface sfc)
        {
            lock (this.RenderSurfaces)
            {
                if (this.RenderSurfaces.Contains(sfc))
                    this.RenderSurfaces.Remove(sfc);
            }
        }

        public void RerenderAttached()
        {
            lock (this.RenderSurfaces)
            {
                foreach (RenderSurface sfc in this.RenderSurfaces)
                {
                    sfc.control.Rerender();
                }
            }
        }

        /// <summary>
        /// Negative infinity means no surfaces are attached; Zoom applies a height cap only for a
        /// positive result.
        /// </summary>
        public double GetMaxRenderSurfaceHeight()
        {
            lock (this.RenderSurfaces)
            {
                if (RenderSurfaces.Count > 0)
                {
                    return this.RenderSurfaces.Select<RenderSurface, double>(x => x.control.DesiredSize.Height).Max();
                }
            }

            return Double.NegativeInfinity;
        }

        /// <summary>
        /// Width and height are maximised separately, so they may come from different surfaces.
        /// With none attached, the result is 1 × 1.
        /// </summary>
        public Size GetMaxRenderSurfaceSize()
        {
            lock (this.RenderSurfaces)
            {
                if (RenderSurfaces.Count > 0)
                {
                    return new Size(
                    this.RenderSurfaces.Select<RenderSurface, double>(x => x.GetClientSize().Width).Max(),
                    this.RenderSurfaces.Select<RenderSurface, double>(x => x.GetClientSize().Height).Max());
                }
            }

            return new Size(1, 1);
        }

        /// <summary>
        /// These forwarding methods throw KeyNotFoundException for a layer type not among the seven
        /// keys added by the constructors.
        /// </summary>
        public double[] ClientToSpatial(DatasetLayerType LayerType, Size ClientSize, Point Coordinates)
        {
            return Viewports[LayerType].ClientToSpatial(ClientSize, Coordinates);
        }

        public double[] SpatialToClient(DatasetLayerType LayerType, Size ClientSize, Point Coordinates)
        {
            return Viewports[LayerType].SpatialToClient(ClientSize, Coordinates);
        }

        public void Move(DatasetLayerType LayerType, Size ClientSize, Point Last, Point Current)
        {
            Viewports[LayerType].Move(ClientSize, Last, Current);
        }

        public string GetCoordinateString(DatasetLayerType LayerType, Size ClientSize, Point Coordinates)
        {
            return Viewports[LayerType].GetCoordinateString(ClientSize, Coordinates);
        }

        public void Zoom(DatasetLayerType LayerType, Size ClientSize, Point Coordinates, double ZoomAmount)
        {
            Viewports[LayerType].Zoom(ClientSize, Coordinates, ZoomAmount);
        }

        public void RegisterClick(DatasetLayerType LayerType, Size ClientSize, Point Coordinates)
        {
            Viewports[LayerType].RegisterClick(ClientSize, Coordinates);
        }

        public double[] GetLastClick(DatasetLayerType LayerType)
        {
            Point LastClick = Viewports[LayerType].LastClick;
            return new double[] { LastClick.X, LastClick.Y };
        }

        /// <summary>
        /// For GeoPPI and GeoGrid this is GeoVP's scale, which CartesianViewport.Refresh uses for
        /// its tick choice.
        /// </summary>
        public double GetScale(DatasetLayerType LayerType)
        {
            return Viewports[LayerType].MetersPerPixel;
        }

        /// <summary>
        /// With toSave, the clone gets ID −1 and is not added to AllSets.
        /// </summary>
        public ViewportSet Clone(bool toSave = false)
        {
            return new ViewportSet(this, toSave);
        }
    }
}

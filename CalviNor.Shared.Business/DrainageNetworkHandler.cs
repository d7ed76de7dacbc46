/*
 * Assigns hydraulic properties to the nodes of a drainage network and moves network data to and
 * from HDF files. Manning coefficients and cross sections are set on nodes by drained area, by
 * Strahler order or from user tables, and known irregular sections are spread downstream by
 * distance-weighted interpolation. The section-origin flag on each node is the shared state:
 * ClearInterpolatedSections, FillSectionsWithDefaultValues and InterpolateKnowSections each read
 * it to pick which nodes to touch, and the last two also write it. The HDF part writes node and
 * reach geometry as parallel arrays and reads per-reach time series back, indexed by reach ID.
 */
using System;
using System.Collections.Generic;
using CalviNor.Shared.Domain;
using NetTopologySuite.Geometries;
using HDF5DotNet;
using System.Data;
using CalviNor.Utils;
using System.Linq;
using CalviNor.Data.DAL;
using CalviNor.Data.DAL.Automapper;
using CalviNor.Shared.DAL;
using GeoAPI.Geometries;

namespace CalviNor.Shared.Business
{
    public static class DrainageNetworkHandler
    {

        /// <summary>
        /// Both bounds are inclusive, so a node whose drained area equals MinDrainedArea or
        /// MaxDrainedArea is updated; nodes outside the range keep their current Manning value.
        /// </summary>
        public static void SetManningByDrainedArea(Network DNetwork,double MinDrainedArea,double MaxDrainedArea,double NewManning)
        {
            foreach (NetworkNode node in DNetwork.Nodes)
            {
                if (node.DrainedArea >= MinDrainedArea && node.DrainedArea <= MaxDrainedArea)
                {
                    node.Manning = NewManning;
                }
            }
        }

        /// <summary>
        /// Only nodes marked Interpolado change, with their point list emptied. Known, default and
        /// unknown sections are left as they are. Reset nodes count as unknown again, so
        /// InterpolateKnowSections walks through them and FillSectionsWithDefaultValues picks them
        /// up.
        /// </summary>
        public static void ClearInterpolatedSections(Network DNetwork)
        {
            foreach (NetworkNode node in DNetwork.Nodes)
            {
                if (node.CrossSection.SectionOrigin == CrossSection.CrossSectionOrigin.Interpolado)
                {
                    node.CrossSection.SectionOrigin = CrossSection.CrossSectionOrigin.Desconhecida;
                    node.CrossSection.SectionType = CrossSection.CrossSectionTypes.Desconhecido;
                    node.CrossSection.SectionValues = new List<IPoint>();
                }
            }
        }

        /// <summary>
        /// Gives every node a trapezoidal section copied from the table row matching its Strahler
        /// order. Returns an empty string on success, or a message naming the first order with no
        /// row; nodes visited before that order keep their new values.
        /// </summary>
        public static string FillSectionsWithGivenValues(Network drainageNetwork,IList<StrahlerOrderCrossSection> sections)
        {
            string response = string.Empty;
            StrahlerOrderCrossSection besection;

            foreach (NetworkNode node in drainageNetwork.Nodes)
            {
                int so;
                // The order comes from the reach leaving the node; an outlet takes its
                // highest-order incoming reach, and a node with no reaches at all defaults to
                // order 1.
                if (node.DownStreamReach != null)
                {
                    so = node.DownStreamReach.StrahlerOrder;
                }
                else if (node.UpStreamReaches.Count>0)
                {
                    so = node.UpStreamReaches.OrderByDescending(r => r.StrahlerOrder).Select(r => r.StrahlerOrder).First();
                }
                else
                {
                   so = 1;
                }

                // SingleOrDefault throws if two rows share an order, so the table must hold at
                // most one row per Strahler order.
                besection = sections.Where(s => s.StrahlerOrder == so).SingleOrDefault();
                if (besection == null)
                {
                    response = "No CrossSection Section defined for Strahler Order " + so.ToString();
                    break;
                }

                node.CrossSection.BottomWidth = besection.CrossSection.BottomWidth;
                node.CrossSection.TopWidth = besection.CrossSection.TopWidth;
                node.CrossSection.Height = besection.CrossSection.Height;
                node.CrossSection.SectionType = CrossSection.CrossSectionTypes.Trapezoidal;
            }

            return response;
        }


        /// <summary>
        /// Sets trapezoidal widths and height by linear interpolation between the two table rows
        /// whose drainage areas bracket each node's drained area. Returns an empty string on
        /// success, otherwise a message. Node areas outside the table's range are rejected before
        /// any node is changed.
        /// </summary>
        public static string FillSectionsWithGivenValues(Network drainageNetwork, IList<DrainageAreaCrossSection> sections)
        {
            string response = string.Empty;
            // First requires a non-empty list. Sorting gives the smallest and largest tabulated
            // areas used for the range check below.
            double minarea = sections.OrderBy(s => s.DrainageArea).Select(s => s.DrainageArea).First();
            double maxarea = sections.OrderBy(s => s.DrainageArea).Select(s => s.DrainageArea).Last();

            // Starts high so that the first node's area replaces it in the scan.
            double mindrainedarea = 99999999999;
            double maxdrainedarea = 0;

            foreach (NetworkNode node in drainageNetwork.Nodes)
            {
                if (node.DrainedArea > maxdrainedarea)
                {
                    maxdrainedarea = node.DrainedArea;
                }
                if (node.DrainedArea < mindrainedarea)
                {
                    mindrainedarea = node.DrainedArea;
                }
            }

            if (maxdrainedarea > maxarea)
            {
                // Dividing by 1e6 reports areas in km², so drained areas are expected in m².
                double val1 = maxarea / 1e6, val2 = maxdrainedarea / 1e6;
                response = "Cross section definition max drained area is " + val1 + " km2 but maximum area in nodes is " + val2 + " km2. Add sections with area higher than maximum node area.";
            }
            else if (mindrainedarea < minarea)
            {
                double val1 = minarea / 1e6, val2 = mindrainedarea / 1e6;
                response = "Cross section definition min drained area is " + val1 + " km2 but minimum area in nodes is " + val2 + " km2. Add sections with area lower than minimum node area.";
            }
            else
            {
                foreach (NetworkNode node in drainageNetwork.Nodes)
                {
                    NetworkNode currNode = node;
                    // Lower is the largest tabulated area not above the node's area, and upper is
                    // the smallest strictly above it. A node exactly at the largest tabulated area
                    // therefore finds no upper row and ends the loop with the message below.
                    DrainageAreaCrossSection lowersection = sections.Where(s => s.DrainageArea <= currNode.DrainedArea).OrderBy(s => s.DrainageArea).LastOrDefault();
                    DrainageAreaCrossSection uppersection = sections.Where(s => s.DrainageArea > currNode.DrainedArea).OrderBy(s => s.DrainageArea).FirstOrDefault();

                    if (lowersection == null || uppersection == null)
                    {
                        response = "No Cross Section defined for Drainage Area " + currNode.DrainedArea;
                        break;
                    }

                    // Example: rows at 10 and 30 km² with bottom widths 2 and 6 give a slope of
                    // 0.2 per km², so a node at 20 km² gets 2 + 0.2 × 10 = 4.
                    currNode.CrossSection.BottomWidth = InterpolateSection(lowersection.DrainageArea, uppersection.DrainageArea,
                                                                           lowersection.CrossSection.BottomWidth, uppersection.CrossSection.BottomWidth, currNode.DrainedArea);
                    currNode.CrossSection.TopWidth = InterpolateSection(lowersection.DrainageArea, uppersection.DrainageArea,
                                                                        lowersection.CrossSection.TopWidth, uppersection.CrossSection.TopWidth, currNode.DrainedArea);
                    currNode.CrossSection.Height = InterpolateSection(lowersection.DrainageArea, uppersection.DrainageArea,
                                                                      lowersection.CrossSection.Height, uppersection.CrossSection.Height, currNode.DrainedArea);
                    currNode.CrossSection.SectionType = CrossSection.CrossSectionTypes.Trapezoidal;
                }
            }
            return response;
        }


        /// <summary>
        /// Straight-line interpolation through (drainageAreaStart, valueStart) and
        /// (drainageAreaEnd, valueEnd). The caller's strict "greater than" for the upper row keeps
        /// the two areas distinct, so the divisor is not zero there.
        /// </summary>
        private static double InterpolateSection(double drainageAreaStart, double drainageAreaEnd, double valueStart, double valueEnd, double drainageAreaEvaluate)
        {
            double slope = (valueEnd - valueStart) / (drainageAreaEnd - drainageAreaStart);
            return slope * (drainageAreaEvaluate - drainageAreaStart) + valueStart;
        }

        public static void FillSectionsWithDefaultValues(Network DNetwork)
        {
            int so;
            foreach (NetworkNode node in DNetwork.Nodes)
            {
                if (node.CrossSection.SectionOrigin == CrossSection.CrossSectionOrigin.Desconhecida)
                {
                    // A node with no downstream reach takes its highest-order incoming reach,
                    // which assumes that at least one exists.
                    if (node.DownStreamReach != null)
                    {
                        so = node.DownStreamReach.StrahlerOrder;
                    }
                    else
                    {
                        so = node.UpStreamReaches.OrderByDescending(r => r.StrahlerOrder).Select(r => r.StrahlerOrder).First();
                    }

                    node.CrossSection.SectionValues = SectionValuesFromStrahler(so);
                    node.CrossSection.SectionType = CrossSection.CrossSectionTypes.Trapezoidal;
                    node.CrossSection.SectionOrigin = CrossSection.CrossSectionOrigin.Interpolado;
                    throw new NotImplementedException("bug aqui");
                }
            }
        }

        /// <summary>
        /// For each known node that has an outflow, walks downstream along reaches of the same
        /// Strahler order to find an end node. It then gives every node strictly between the start
        /// and the end an irregular section blended from the two by distance along the path. Nodes
        /// are processed in list order, and nodes interpolated earlier in the same pass act as end
        /// nodes for later walks.
        /// </summary>
        public static void InterpolateKnowSections(Network DNetwork)
        {
            NetworkReach curreach;
            int so;
            NetworkNode dNode;
            double dist;
            bool foundSame;
            foreach (NetworkNode node in DNetwork.Nodes)
            {
                if (node.CrossSection.SectionOrigin == CrossSection.CrossSectionOrigin.Conhecida && node.DownStreamReach != null)
                {
                    curreach = node.DownStreamReach;
                    so = curreach.StrahlerOrder;
                    dNode = null;
                    dist = 0;
                    foundSame = false;
                    //procura a partir para até que mude a ordem de strahler ou encontre uma seção conhecida e verifica se é a mesma que este
                    while (curreach != null && !foundSame)
                    {
                        NetworkNode newNode = DNetwork.GetNodeByID(curreach.DownStreamNodeID);
                        switch (newNode.CrossSection.SectionOrigin)
                        {
                            case CrossSection.CrossSectionOrigin.Desconhecida:
                                dist += curreach.Length;
                                break;
                            case CrossSection.CrossSectionOrigin.Conhecida:
                                dist += curreach.Length;
                                dNode = newNode;
                                foundSame = true;
                                break;
                            case CrossSection.CrossSectionOrigin.Padrao:
                                dist += curreach.Length;
                                break;
                            case CrossSection.CrossSectionOrigin.Interpolado:
                                dist += curreach.Length;
                                dNode = newNode;
                                foundSame = true;
                                break;
                        }
                        curreach = newNode.DownStreamReach;
                        // The walk also stops at the last node before the Strahler order changes,
                        // or at the outlet. That node becomes the end even if its own section is
                        // unknown.
                        if (curreach == null || curreach.StrahlerOrder != so)
                        {
                            dNode = newNode;
                            foundSame = true;
                        }
                    }
                    // The second walk retraces the same reaches from the start node, and currDist
                    // is the cumulative length to each node it reaches.
                    double currDist = 0;
                    curreach = node.DownStreamReach;
                    if (dNode == null)
                    {
                        while (curreach != null)
                        {
                            currDist += curreach.Length;
                            NetworkNode newNode = DNetwork.GetNodeByID(curreach.DownStreamNodeID);
                            newNode.CrossSection.SectionValues = InterpolateKnowSectionsCrossSection(node, dNode, dist, currDist);
                            newNode.CrossSection.SectionType = CrossSection.CrossSectionTypes.Irregular;
                            newNode.CrossSection.SectionOrigin = CrossSection.CrossSectionOrigin.Interpolado;
                            curreach = newNode.DownStreamReach;
                        }
                    }
                    else
                    {
                        // Stops before writing the end node, so its own section is kept. Example:
                        // reaches of 40 and 60 into a known node give dist = 100, and the middle
                        // node gets 0.6 × start + 0.4 × end.
                        while (curreach.DownStreamNode.ID != dNode.ID)
                        {
                            currDist += curreach.Length;
                            NetworkNode newNode = DNetwork.GetNodeByID(curreach.DownStreamNodeID);
                            newNode.CrossSection.SectionValues = InterpolateKnowSectionsCrossSection(node, dNode, dist, currDist);
                            newNode.CrossSection.SectionType = CrossSection.CrossSectionTypes.Irregular;
                            newNode.CrossSection.SectionOrigin = CrossSection.CrossSectionOrigin.Interpolado;
                            curreach = newNode.DownStreamReach;
                        }
                    }
                }

            }
        }

        /// <summary>
        /// Blends the two sections point by point, weighting the end section by dist / TotalDist.
        /// Example: TotalDist 100 and dist 25 give x = 0.75·xStart + 0.25·xEnd. Pairing by index
        /// assumes both sections list matching points in the same order.
        /// </summary>
        private static List<IPoint> InterpolateKnowSectionsCrossSection(NetworkNode StartNode, NetworkNode EndNode, double TotalDist, double dist)
        {
            List<IPoint> listpoints = new List<IPoint>();

            if (EndNode != null && StartNode.CrossSection.SectionValues.Count == EndNode.CrossSection.SectionValues.Count)
            {
                for (int i = 0; i < StartNode.CrossSection.SectionValues.Count; i++)
                {
                    double xs = ((TotalDist - dist) * StartNode.CrossSection.SectionValues[i].X + dist * EndNode.CrossSection.SectionValues[i].X) / TotalDist;
                    double ys = ((TotalDist - dist) * StartNode.CrossSection.SectionValues[i].Y + dist * EndNode.CrossSection.SectionValues[i].Y) / TotalDist;
                    listpoints.Add(new Point(xs, ys));
                }
            }
            else
            {
                // With no end node, or point counts that differ (such as an empty unknown
                // section), the start section is copied unchanged. Fresh Point objects are used,
                // so later edits to one node do not reach the other.
                foreach (IPoint p in StartNode.CrossSection.SectionValues)
                    listpoints.Add(new Point(p.X, p.Y));
            }

            return listpoints;
        }

        /// <summary>
        /// Builds an open rectangular channel as four points: left bank top, left bottom, right
        /// bottom, right bank top. Width and depth grow with order: 1×1, 2×1.5, 4×2 for orders 3
        /// and 4, and 10×3. Every other order, including values above 5 or below 1, gets 20×3.
        /// </summary>
        private static List<IPoint> SectionValuesFromStrahler(int StrahlerOrder)
        {
            if (StrahlerOrder == 1)
            {
                List<IPoint> lp = new List<IPoint>();
                lp.Add(new Point(0, 1));
                lp.Add(new Point(0, 0));
                lp.Add(new Point(1, 0));
                lp.Add(new Point(1, 1));
                return lp;
            }
            else if (StrahlerOrder == 2)
            {
                List<IPoint> lp = new List<IPoint>();
                lp.Add(new Point(0, 1.5));
                lp.Add(new Point(0, 0));
                lp.Add(new Point(2, 0));
                lp.Add(new Point(2, 1.5));
                return lp;
            }
            else if (StrahlerOrder == 3 || StrahlerOrder == 4)
            {
                List<IPoint> lp = new List<IPoint>();
                lp.Add(new Point(0, 2));
                lp.Add(new Point(0, 0));
                lp.Add(new Point(4, 0));
                lp.Add(new Point(4, 2));
                return lp;
            }
            else if (StrahlerOrder == 5)
            {
                List<IPoint> lp = new List<IPoint>();
                lp.Add(new Point(0, 3));
                lp.Add(new Point(0, 0));
                lp.Add(new Point(10, 0));
                lp.Add(new Point(10, 3));
                return lp;
            }
            else
            {
                List<IPoint> lp = new List<IPoint>();
                lp.Add(new Point(0, 3));
                lp.Add(new Point(0, 0));
                lp.Add(new Point(20, 0));
                lp.Add(new Point(20, 3));
                return lp;
            }
        }

        /// <summary>
        /// Rougher coefficients go to low-order streams, falling from 0.06 for orders 1 and 2 to
        /// 0.03 above order 5. Outlet nodes have no downstream reach and keep their existing
        /// Manning value.
        /// </summary>
        public static void ManningsFromStrahler(Network DNetwork)
        {
            NetworkReach r;
            foreach (NetworkNode node in DNetwork.Nodes)
            {
                r = node.DownStreamReach;
                if (r != null)
                {
                    switch (r.StrahlerOrder)
                    {
                        case 1:
                            node.Manning = 0.06;
                            break;
                        case 2:
                            node.Manning = 0.06;
                            break;
                        case 3:
                            node.Manning = 0.05;
                            break;
                        case 4:
                            node.Manning = 0.04;
                            break;
                        case 5:
                            node.Manning = 0.04;
                            break;
                        default:
                            node.Manning = 0.03;
                            break;
                    }
                }
            }
        }


        /// <summary>
        /// Loads the network from drainageNetworkFile and writes node IDs and coordinates under
        /// Nodes, and reach IDs with their end node IDs under Reaches. Within each group, index i
        /// of every dataset describes the same node or reach, in the network's list order.
        /// </summary>
        public static void UpdateDrainageNetworkHDF(string netWorkHDFFile, string drainageNetworkFile)
        {
            Network DN = new Network(drainageNetworkFile);

            //criar arrays com a informacao
            int[] nIds = new int[DN.Nodes.Count];
            double[] nX = new double[DN.Nodes.Count];
            double[] nY = new double[DN.Nodes.Count];

            for (int i = 0; i < DN.Nodes.Count; i++)
            {
                nIds[i] = DN.Nodes[i].ID;
                nX[i] = DN.Nodes[i].Coordinate.X;
                nY[i] = DN.Nodes[i].Coordinate.Y;
            }

            int[] rUps = new int[DN.Reaches.Count];
            int[] rDowns = new int[DN.Reaches.Count];
            int[] rIds = new int[DN.Reaches.Count];

            for (int i = 0; i < DN.Reaches.Count; i++)
            {
                // Up and Down store node IDs rather than array positions, so readers must match
                // them against the Nodes/ID dataset.
                rUps[i] = DN.Reaches[i].UpStreamNodeID;
                rDowns[i] = DN.Reaches[i].DownStreamNodeID;
                rIds[i] = DN.Reaches[i].ID;
            }

            //criar o ficheiro da rede e fazer as colunas a partir dos arrays
            HDFWriter hw = new HDFWriter(netWorkHDFFile, false);
            hw.CreateGroup("/", "Nodes");
            hw.CreateGroup("/", "Reaches");

            hw.WriteDataSet("Nodes", "ID", nIds);
            hw.WriteDataSet("Nodes", "X", nX);
            hw.WriteDataSet("Nodes", "Y", nY);

            hw.WriteDataSet("Reaches", "ID", rIds);
            hw.WriteDataSet("Reaches", "Up", rUps);
            hw.WriteDataSet("Reaches", "Down", rDowns);

            // Close is called before Dispose so the file is finished before the writer is
            // released.
            hw.Close();
            hw.Dispose();
        }

        /// <summary>
        /// One value per dataset of the parameter, taken from the reach leaving the node nearest to
        /// the point. Reach values are read at ID - 1, so reach IDs must run from 1 in array order;
        /// an outlet node has no downstream reach, so its highest order incoming reach is used.
        /// </summary>
        public static TimeSeries GetTimeSeriesFromHDFFile(NetworkBasedHDFFile HDFFile, Parameter Parameter, IPoint Point)
        {
            TimeSeries ts = new TimeSeries(Parameter, Point);
            // Each dataset linked to the parameter contributes one value, stamped with that
            // dataset's instant.
            var dss = HDFFile.GetDataSetByParameter(Parameter);
            foreach (var ds in dss)
            {
                // The full network data is read for every dataset, and only the one reach value is
                // kept.
                var nValues = HDFFile.GetNetworkData(null, ds.FullDataSetPath);
                var n = HDFFile.Network.GetNearestNode(Point);
                var r = n.DownStreamReach ?? n.UpStreamReaches.OrderByDescending(u => u.StrahlerOrder).First();
                TimeSeriesValue tsValue = new
                    TimeSeriesValue(ds.DataSetInstant, nValues.ReachValues[r.ID - 1]);
                ts.AddSeriesValue(tsValue);
            }
            return ts;
        }

        /// <summary>
        /// Reads the given reach directly instead of searching for a nearest node, and places the
        /// series at the reach's upstream node. The same rule holds that reach IDs must start at 1
        /// and follow array order.
        /// </summary>
        public static TimeSeries GetTimeSeriesFromHDFFile(NetworkBasedHDFFile HDFFile, Parameter Parameter, NetworkReach nr)
        {
            var nd = nr.UpStreamNode;
            TimeSeries ts = new TimeSeries(Parameter, GeometryFactory.Default.CreatePoint(nd.Coordinate));
            var dss = HDFFile.GetDataSetByParameter(Parameter);
            foreach (var ds in dss)
            {
                var nValues = HDFFile.GetNetworkData(null, ds.FullDataSetPath);
                TimeSeriesValue tsValue = new TimeSeriesValue(ds.DataSetInstant, nValues.ReachValues[nr.ID - 1]);
                ts.AddSeriesValue(tsValue);
            }
            return ts;
        }
    }
}

using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading.Tasks;
using CalviNor.Shared.Domain;
using CalviNor.Utils;
using GeoAPI.Geometries;
using SharpMap.Converters.WellKnownText;
using HDF5DotNet;
using CalviNor.Utils.Triangulator;
using SharpMap.Utilities.SridParser;
using NetTopologySuite.Geometries;
using NetTopologySuite.Densify;

namespace CalviNor.Shared.Business
{
    /// <summary>
    /// All members are static and the only fields are constants, so every method works purely on
    /// the grids, geometries and paths passed in; callers must expect in-place changes from the
    /// methods that return void.
    /// </summary>
    public static class GridDataHandler
    {
        #region .: Attributes :.
        /// <summary>
        /// Direction codes run clockwise from 1 to 8 starting at N_; ConvertDirection maps an
        /// offset (+1, 0) in (I, J) to N_ and (0, +1) to E_, and TargetPoint performs the inverse
        /// step.
        /// </summary>
        public const int N_ = 1;
        public const int NE_ = 2;
        public const int E_ = 3;
        public const int SE_ = 4;
        public const int S_ = 5;
        public const int SW_ = 6;
        public const int W_ = 7;
        public const int NW_ = 8;
        /// <summary>
        /// NODRAINAGE_ marks a cell with no strictly lower neighbour; TargetPoint maps it onto the
        /// cell itself, and endDrainagePoint treats it as the end of a drainage walk.
        /// </summary>
        public const int NODRAINAGE_ = 9;
        #endregion

        #region .: Public Static Methods :.
        /// <summary>
        /// This method calculates the GridData corresponding to the drainage direction of the DTM.
        /// </summary>
        /// <param name="dtm">GridData corresponding to the DTM.</param>
        /// <returns>GridData corresponding to the drainage direction of the DTM.</returns>
        public static GridData CalculateDrainageDirection(GridData dtm)
        {
            // The result is built from the DTM by CreateBaseMatrix, and it is the result's
            // Mapping, not the DTM's, that decides below which neighbours count as inside the
            // domain. Every cell, mapped or not, receives a direction code, since the centre
            // cell's own mapping is never checked.
            GridData result = GridDataFactory.CreateBaseMatrix(dtm, -99, 0);

            //Para cada punto
            for (int j = 0; j < result.Grid.JUB; j++)
            {
                for (int i = 0; i < result.Grid.IUB; i++)
                {
                    // maxSlope starts at double.MinValue and direction at int.MinValue; direction
                    // still holding int.MinValue after the scan means no neighbour was strictly
                    // lower and no edge or unmapped neighbour was met.
                    double maxSlope = double.MinValue;
                    int direction = int.MinValue;
                    Coordinate centerPoint = result.Grid.GetCenter(i, j);
                    // searchFinished stops the neighbour scan as soon as a neighbour lies off the
                    // grid or is unmapped; the direction then points at that neighbour and
                    // replaces any slope-based choice made earlier in the scan.
                    bool searchFinished = false;
                    //Calculo la pendiente con cada celda vecina
                    for (int jj = -1; jj <= 1; jj++)
                    {
                        // Neighbours are visited with jj outer and ii inner, each from -1 to 1, so
                        // when several neighbours are off the grid the first in this order wins: a
                        // corner cell at I = 0, J = 0 first tries ii = -1, jj = -1 and drains SW_.
                        for (int ii = -1; ii <= 1; ii++)
                        {
                            if (!(ii == 0 && jj == 0) && !searchFinished)
                            {
                                int ip = i + ii;
                                int jp = j + jj;
                                if (GridPointInGrid(result.Grid, new GridPoint(result.Grid, ip, jp)))
                                {
                                    if (result.Mapping[ip, jp])
                                    {
                                        Coordinate vecinoCenterPoint = result.Grid.GetCenter(ip, jp);
                                        double distance;
                                        // Geographic grids use the geodesic distance between
                                        // centres, projected grids the planar one, so slopes are
                                        // in elevation units per distance unit of that measure.
                                        if (result.Grid.GeographicCoordinates)
                                            distance = GPSUtility.CalculateDistanceBetweenGPSCoordinates(vecinoCenterPoint, centerPoint);
                                        else
                                            distance = vecinoCenterPoint.Distance(centerPoint);
                                        // Slope is the drop per unit distance, positive when the
                                        // neighbour is lower: centre 10 and neighbour 8 at 30
                                        // units give 2 / 30 ≈ 0.067.
                                        var slope = (dtm.Values[i, j] - dtm.Values[ip, jp]) / distance;
                                        // Only strictly positive slopes qualify, so flat or higher
                                        // neighbours are never chosen; on equal steepest slopes
                                        // the first neighbour in scan order is kept because the
                                        // test is strict.
                                        if (slope > maxSlope && slope > 0)
                                        {
                                            maxSlope = slope;
                                            direction = ConvertDirection(ii, jj);
                                        }
                                    }
                                    else
                                    {
                                        // An unmapped neighbour ends the search and the cell
                                        // drains towards it whatever the elevations, so cells next
                                        // to the domain edge always point out of the domain.
                                        direction = ConvertDirection(ii, jj);
                                        searchFinished = true;
                                    }
                                }
                                else
                                {
                                    // A neighbour off the grid is handled like an unmapped one,
                                    // which gives every edge cell an outward direction instead of
                                    // NODRAINAGE_.
                                    direction = ConvertDirection(ii, jj);
                                    searchFinished = true;
                                }
                            }
                        }
                    }
                    // A cell that found neither a lower neighbour nor an edge becomes NODRAINAGE_;
                    // these cells are the pits later used as depression seeds.
                    if (direction != int.MinValue)
                        result.Values[i, j] = direction;
                    else
                        result.Values[i, j] = NODRAINAGE_;
                }
            }
            return result;
        }

        /// <summary>
        /// Offsets are (step along I, step along J): (1, 0) gives N_, (0, 1) gives E_, (-1, -1)
        /// gives SW_. The zero offset and any step larger than one cell throw
        /// NotSupportedException, so callers must exclude the centre before calling.
        /// </summary>
        public static int ConvertDirection(int i, int j)
        {
            if (i == 1 && j == 0)
                return N_;
            else if (i == 1 && j == 1)
                return NE_;
            else if (i == 0 && j == 1)
                return E_;
            else if (i == -1 && j == 1)
                return SE_;
            else if (i == -1 && j == 0)
                return S_;
            else if (i == -1 && j == -1)
                return SW_;
            else if (i == 0 && j == -1)
                return W_;
            else if (i == 1 && j == -1)
                return NW_;
            else
                throw new NotSupportedException("Invalid Direction");
        }

        /// <summary>
        /// Direction grids store codes as numbers, and Convert.ToInt32 rounds to the nearest
        /// integer (halves to even) before the switch, so 3.0 becomes E_; a value such as -99
        /// matches no case.
        /// </summary>
        public static GridPoint TargetPoint(double direction, int iCen, int jCen)
        {
            return TargetPoint(Convert.ToInt32(direction), iCen, jCen);
        }

        /// <summary>
        /// Steps one cell from (iCen, jCen) in the coded direction and returns NODRAINAGE_ as the
        /// same cell. A code outside 1 to 9 matches no case, so the GridPoint from the
        /// parameterless constructor comes back untouched. No range check is made; the result may
        /// lie off the grid, and callers test it with GridPointInGrid or GridPointOnBoundary.
        /// </summary>
        public static GridPoint TargetPoint(int direction, int iCen, int jCen)
        {
            GridPoint result = new GridPoint();

            switch (direction)
            {
                case N_:
                    result.I = iCen + 1;
                    result.J = jCen;
                    break;
                case NE_:
                    result.I = iCen + 1;
                    result.J = jCen + 1;
                    break;
                case E_:
                    result.I = iCen;
                    result.J = jCen + 1;
                    break;
                case SE_:
                    result.I = iCen - 1;
                    result.J = jCen + 1;
                    break;
                case S_:
                    result.I = iCen - 1;
                    result.J = jCen;
                    break;
                case SW_:
                    result.I = iCen - 1;
                    result.J = jCen - 1;
                    break;
                case W_:
                    result.I = iCen;
                    result.J = jCen - 1;
                    break;
                case NW_:
                    result.I = iCen + 1;
                    result.J = jCen - 1;
                    break;
                case NODRAINAGE_:
                    result.I = iCen;
                    result.J = jCen;
                    break;
            }
            return result;
        }

        /// <summary>
        /// This methods calculates the flow accumulation array (Number of cells upstream to each cell) given a drainage direction
        /// matrix (_gdDrainageDirection).
        /// </summary>
        public static GridData CalculateFlowAccumulation(GridData drainageDirection)
        {
            // Counts, for each cell, how many other cells drain through it: every mapped cell with
            // a direction walks its downstream path and adds one to each cell it reaches. A cell's
            // own walk never counts the cell itself, because it starts at the downstream
            // neighbour.
            GridData result = GridDataFactory.CreateBaseMatrix(drainageDirection, -99, 0);

            // Here j runs up to IUB and i up to JUB, and the arrays are read as [j, i], so j is
            // still the first index as in the other methods; only the variable names are swapped.
            for (int j = 0; j < drainageDirection.Grid.IUB; j++)
            {
                for (int i = 0; i < drainageDirection.Grid.JUB; i++)
                {
                    if (drainageDirection.Mapping[j, i] && drainageDirection.Values[j, i] != NODRAINAGE_)
                    {
                        GridPoint targetPoint = TargetPoint(drainageDirection.Values[j, i], j, i);
                        // The walk stops on leaving the grid or on an unmapped cell, neither of
                        // which is counted. With a grid from CalculateDrainageDirection each
                        // slope-chosen step lands on a strictly lower DTM cell and edge steps
                        // leave the domain, so a walk cannot cycle.
                        while (GridPointInGrid(drainageDirection.Grid, targetPoint) && drainageDirection.Mapping[targetPoint.I, targetPoint.J])
                        {
                            // Chain A → B → C with C a NODRAINAGE_ cell: A adds one to B and to C,
                            // B adds one to C, so B gains 1 and C gains 2 over their base values.
                            result.Values[targetPoint.I, targetPoint.J]++;
                            // The NODRAINAGE_ cell is counted first and the walk then stops, since
                            // TargetPoint would keep returning the same cell.
                            if (drainageDirection.Values[targetPoint.I, targetPoint.J] == NODRAINAGE_)
                                break;
                            targetPoint = TargetPoint(drainageDirection.Values[targetPoint.I, targetPoint.J], targetPoint.I, targetPoint.J);
                        }
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// this method uses the GridData corresponding to the drainage direction in order to find Depressions and to save them
        /// into the given DepressionCollection object.
        /// </summary>
        /// <param name="dtm">GridData corresponding to the DTM.</param>
        /// <param name="drainageDirection">GridData corresponding to the Drainage Direction of the DTM.</param>
        /// <returns>Depressions found.</returns>
        public static IList<DTMDepression> FindDepressions(GridData dtm, GridData drainageDirection)
        {
            // depressionID holds, per cell, the ID of the depression that currently claims it,
            // with 0 for unclaimed cells; growing and merging decide membership only through this
            // array.
            int[,] depressionID = new int[dtm.Grid.IUB, dtm.Grid.JUB];

            IList<DTMDepression> depressions = new List<DTMDepression>();
            //Start depression at each NODRAINAGE cell
            for (int j = 0; j < drainageDirection.Grid.JUB; j++)
            {
                for (int i = 0; i < drainageDirection.Grid.IUB; i++)
                {
                    if (drainageDirection.Mapping[i, j])
                    {
                        if (drainageDirection.Values[i, j] == NODRAINAGE_)
                        {
                            GridDataPoint gdp = dtm.GetGridDataPoint(i, j);
                            DTMDepression depression = new DTMDepression();
                            depression.AddDepressionPoint(gdp);
                            depression.CenterPoint = gdp;
                            depressions.Add(depression);
                            depressionID[i, j] = depression.ID;
                        }
                    }
                }
            }

            // Any exception in growing, merging or centring is written to the console and rethrown
            // unchanged.
            try
            {
                //Initial deliniation of each depression
                foreach (DTMDepression dep in depressions)
                {
                    //Look for the boundary and add it to the depression and continue till
                    //you exit the depression
                    while (true) // Find a point to exit the depression
                    {
                        //Find the lower point on the depression boundary
                        GridDataPoint nextexitPoint = null; // find a point to exit the depression
                        // The 3×3 offsets include the point itself, which is excluded because its
                        // ID equals dep.ID. Neighbour indices carry no bounds check; grown cells
                        // never lie on the outer rows or columns (a boundary candidate ends
                        // growing below), so the reads stay in range for seeds off the edge.
                        foreach (GridDataPoint gdp in dep.GetDepressionPoints())
                        {
                            for (int i = -1; i <= 1; i++)
                            {
                                for (int j = -1; j <= 1; j++)
                                {
                                    var candidateGDP = dtm.GetGridDataPoint(gdp.I + i, gdp.J + j);
                                    // A cell claimed by another depression still counts as
                                    // outside; if it is picked and absorbed below, its ID is
                                    // overwritten while it also stays in the other depression's
                                    // point list.
                                    if (depressionID[gdp.I + i, gdp.J + j] != dep.ID)
                                    {
                                        // The strict comparison keeps the first lowest cell found
                                        // when several rim cells share the lowest value.
                                        if (nextexitPoint == null || candidateGDP.Value < nextexitPoint.Value)
                                            nextexitPoint = candidateGDP;
                                    }
                                }
                            }
                        }

                        GridPoint destinationPoint = new GridPoint(drainageDirection.Grid, nextexitPoint.I, nextexitPoint.J);

                        // Follows drainage from the candidate until a boundary cell, an unmapped
                        // cell or a NODRAINAGE_ cell; a candidate that is itself on the boundary
                        // stops at once.
                        while (!endDrainagePoint(drainageDirection, destinationPoint))
                            destinationPoint = TargetPoint(drainageDirection.Values[destinationPoint.I, destinationPoint.J], destinationPoint.I, destinationPoint.J);

                        // Reaching the boundary or an unmapped cell means water spilling over this
                        // rim cell leaves the domain, so the cell becomes the exit and growing
                        // stops; because a boundary candidate always ends here, no boundary cell
                        // is ever added.
                        if (GridPointOnBoundary(drainageDirection.Grid, destinationPoint) || !drainageDirection.Mapping[destinationPoint.I, destinationPoint.J])
                        {
                            dep.ExitPoint = nextexitPoint;
                            dep.ExitsToOutside = true;
                            break;
                        }
                        else if (depressionID[destinationPoint.I, destinationPoint.J] != dep.ID && dtm.GetGridDataPoint(destinationPoint).Value < dep.CenterPoint.Value)
                        {
                            // Spilling into another depression whose end cell lies below this
                            // depression's centre also ends growing, with ExitsToOutside false:
                            // centre 100 and a lowest rim cell at 102 that drains to a pit at 98
                            // stop here.
                            dep.ExitPoint = nextexitPoint;
                            dep.ExitsToOutside = false;
                            break;
                        }
                        else
                        {
                            // Otherwise the spill returns to this depression or reaches a pit no
                            // lower than its centre, so the rim cell is absorbed and the next
                            // round searches the larger rim; a rim cell at 102 draining back to
                            // the own seed at 100 is added.
                            dep.AddDepressionPoint(nextexitPoint);
                            depressionID[nextexitPoint.I, nextexitPoint.J] = dep.ID;
                        }
                    }
                }

                // Merging repeats until a full pass makes no change. After any merge the pass
                // restarts, because the list has just lost an entry; the Where/ToList snapshot is
                // rebuilt each time and depressions already flagged Isolated are skipped.
                bool changed = true;
                while (changed)
                {
                    changed = false;
                    foreach (DTMDepression dep in depressions.Where(d => !d.Isolated).ToList())
                    {
                        changed = analyseSingleDepression(depressionID, depressions, dep);
                        if (changed)
                        {
                            break;
                        }
                    }
                }

                // Centres are reset to the lowest cell of each final depression, since growing and
                // merging can bring in cells below the seed; on ties the first point in list order
                // is kept.
                foreach (DTMDepression dep in depressions)
                {
                    GridDataPoint centerPoint = null;
                    foreach (GridDataPoint gdp in dep.GetDepressionPoints())
                    {
                        if (centerPoint == null || centerPoint.Value > gdp.Value)
                        {
                            centerPoint = gdp;
                        }
                    }
                    dep.CenterPoint = centerPoint;
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.ToString());
                throw;
            }
            return depressions;
        }

        /// <summary>
        /// Merges this depression with the first other depression found in a neighbouring cell and
        /// returns true, or flags it Isolated and returns false when none touches it. Only one
        /// merge happens per call, which is why the caller restarts its pass after a true.
        /// </summary>
        private static bool analyseSingleDepression(int[,] depressionID, IList<DTMDepression> depressions, DTMDepression dep)
        {
            try
            {
                foreach (GridDataPoint gdp in dep.GetDepressionPoints())
                {
                    for (int i = -1; i <= 1; i++)
                    {
                        for (int j = -1; j <= 1; j++)
                        {
                            // IDs of 0 mark unclaimed cells and the own ID marks own cells, so
                            // only cells held by another depression trigger a merge.
                            if (depressionID[gdp.I + i, gdp.J + j] > 0 && depressionID[gdp.I + i, gdp.J + j] != dep.ID)
                            {
                                // Single throws unless exactly one listed depression carries that
                                // ID, so depressionID must only hold IDs of depressions still in
                                // the list.
                                DTMDepression otherDepressionToConnect = depressions.Single(d => d.ID == Convert.ToInt32(depressionID[gdp.I + i, gdp.J + j]));
                                DTMDepression depToErase = null;
                                DTMDepression depToModify = null;
                                // The depression with the strictly lower exit survives and absorbs
                                // the other, keeping its own ExitPoint and CenterPoint; on equal
                                // exit values dep survives. Exits at 105 and 103: the one exiting
                                // at 103 gains the other's cells.
                                if (otherDepressionToConnect.ExitPoint.Value < dep.ExitPoint.Value)
                                {
                                    depToErase = dep;
                                    depToModify = otherDepressionToConnect;
                                }
                                else
                                {
                                    depToErase = otherDepressionToConnect;
                                    depToModify = dep;
                                }

                                // Points the survivor already holds are not added twice, but every
                                // absorbed cell is relabelled, so later neighbour tests see the
                                // survivor's ID.
                                foreach (GridDataPoint gdpffd in depToErase.GetDepressionPoints())
                                {
                                    if (!depToModify.GetDepressionPoints().Contains(gdpffd))
                                        depToModify.AddDepressionPoint(gdpffd);
                                    depressionID[gdpffd.I, gdpffd.J] = depToModify.ID;
                                }
                                // Removing the absorbed depression changes the caller's list,
                                // which is why the caller breaks out of its loop as soon as true
                                // comes back.
                                depressions.Remove(depToErase);

                                return true;
                            }
                        }
                    }
                }

                // Isolated records that no neighbouring cell belonged to another depression at
                // this moment; the caller skips such depressions in later passes.
                dep.Isolated = true;

                return false;
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.ToString());
                throw;
            }
        }

        /// <summary>
        /// Labels cells by where their drainage ends instead of growing by rim elevation: each
        /// NODRAINAGE_ cell gets a seed number k, cells draining off the domain get -1, and cells
        /// draining into a seed take its number and join that depression. Touching depressions are
        /// then merged, and centre and exit are set from the final point sets.
        /// </summary>
        public static IList<DTMDepression> FindDepressions2(GridData dtm, GridData drainageDirection)
        {
            // The dictionary is keyed by seed number k, so merge passes visit depressions in
            // ascending k.
            SortedDictionary<int, DTMDepression> depressions = new SortedDictionary<int, DTMDepression>();
            try
            {
                GridData depressionsID = GridDataFactory.CreateBaseMatrix(dtm, -99, 0);

                // Numbering from 1 keeps every depression label positive, which the label tests in
                // the merge rely on.
                int k = 1;

                //start depression at each NODRAINAGE cell
                for (int j = 0; j < drainageDirection.Grid.JUB; j++)
                {
                    for (int i = 0; i < drainageDirection.Grid.IUB; i++)
                    {
                        if (drainageDirection.Mapping[i, j])
                        {
                            if (drainageDirection.Values[i, j] == NODRAINAGE_)
                            {
                                depressionsID.Values[i, j] = k;
                                GridDataPoint gdp = dtm.GetGridDataPoint(i, j);
                                DTMDepression depression = new DTMDepression();
                                depression.AddDepressionPoint(gdp);
                                depression.CenterPoint = gdp;
                                depressions.Add(k, depression);
                                k++;
                            }
                        }
                    }
                }
                // Scan order matters: a walk also stops at the first cell that already carries a
                // non-zero label, so cells labelled earlier in the scan pass their label to later
                // cells that drain through them.
                for (int j = 0; j < drainageDirection.Grid.JUB; j++)
                {
                    for (int i = 0; i < drainageDirection.Grid.IUB; i++)
                    {
                        if (drainageDirection.Mapping[i, j] && drainageDirection.Values[i, j] != NODRAINAGE_)
                        {
                            GridPoint destinationPoint = new GridPoint(drainageDirection.Grid, i, j);
                            while (!endDrainagePoint(drainageDirection, destinationPoint) && depressionsID.Values[destinationPoint.I, destinationPoint.J] == 0)
                                destinationPoint = TargetPoint(drainageDirection.Values[destinationPoint.I, destinationPoint.J], destinationPoint.I, destinationPoint.J);

                            // Draining to the boundary or to an unmapped cell marks the start cell
                            // -1, outside every depression.
                            if (GridPointOnBoundary(drainageDirection.Grid, destinationPoint) || !drainageDirection.Mapping[destinationPoint.I, destinationPoint.J])
                            {
                                depressionsID.Values[i, j] = -1;
                            }
                            else
                            {
                                // Otherwise the start cell copies the label of the cell where its
                                // walk stopped; a -1 copied from an earlier cell keeps it out too.
                                // A cell whose walk meets a cell labelled 3 is labelled 3 and
                                // added to depression 3.
                                depressionsID.Values[i, j] = depressionsID.Values[destinationPoint.I, destinationPoint.J];
                                if (depressionsID.Values[i, j] > 0)
                                {
                                    GridDataPoint gdp = dtm.GetGridDataPoint(i, j);
                                    depressions[Convert.ToInt32(depressionsID.Values[i, j])].AddDepressionPoint(gdp);
                                }
                            }
                        }
                    }
                }

                // The label grid is written as depressionsID.dat in the system temporary folder on
                // every call.
                depressionsID.SaveAs(System.IO.Path.Combine(System.IO.Path.GetTempPath(), "depressionsID.dat"));


                // Merging restarts after each merge; leaving the foreach right after a merge keeps
                // the enumeration valid, since the dictionary has just lost an entry. When a pass
                // finds nothing, no depression point touches a cell with another positive label.
                bool changed = true;
                while (changed)
                {
                    changed = false;
                    foreach (var dep in depressions)
                    {
                        changed = analyseSingleDepression(depressionsID, depressions, dep);
                        if (changed)
                        {
                            break;
                        }
                    }
                }

                foreach (var dep in depressions)
                {
                    // The first listed point seeds both searches, and the list is never empty
                    // because each depression starts with its seed. CenterPoint becomes the lowest
                    // cell and ExitPoint the highest one, with the first found kept on ties.
                    GridDataPoint centerPoint = dep.Value.GetDepressionPoints()[0];
                    GridDataPoint exitPoint = dep.Value.GetDepressionPoints()[0];
                    foreach (var gdp in dep.Value.GetDepressionPoints())
                    {
                        if (gdp.Value < centerPoint.Value)
                            centerPoint = gdp;
                        if (gdp.Value > exitPoint.Value)
                            exitPoint = gdp;
                    }
                    dep.Value.CenterPoint = centerPoint;
                    dep.Value.ExitPoint = exitPoint;
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.ToString());
                throw;
            }
            return depressions.Values.ToList();
        }

        /// <summary>
        /// Absorbs into dep the first other depression found next to it, with no elevation test:
        /// the depression being scanned always survives. Absorbed cells are relabelled with
        /// dep.Key, keeping the label grid and the point lists in step.
        /// </summary>
        private static bool analyseSingleDepression(GridData depressionID, SortedDictionary<int, DTMDepression> depressions, KeyValuePair<int, DTMDepression> dep)
        {
            foreach (GridDataPoint gdp in dep.Value.GetDepressionPoints())
            {
                for (int i = -1; i <= 1; i++)
                {
                    for (int j = -1; j <= 1; j++)
                    {
                        // Only positive labels name depressions; cells labelled 0, -1 or with any
                        // other non-positive value never trigger a merge.
                        if (depressionID.Values[gdp.I + i, gdp.J + j] > 0 && depressionID.Values[gdp.I + i, gdp.J + j] != dep.Key)
                        {
                            int otherDepressionKey = Convert.ToInt32(depressionID.Values[gdp.I + i, gdp.J + j]);
                            var otherDepressionToConnect = depressions[otherDepressionKey];
                            foreach (var gdpffd in otherDepressionToConnect.GetDepressionPoints())
                            {
                                dep.Value.AddDepressionPoint(gdpffd);
                                depressionID.Values[gdpffd.I, gdpffd.J] = dep.Key;
                            }
                            // The entry is removed by the dictionary key it was found under, not
                            // by the DTMDepression's own ID, which numbers every depression made.
                            depressions.Remove(otherDepressionKey);
                            return true;
                        }
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Verifies if the drainage point is known.
        /// </summary>
        /// <param name="drainageDirection">The drainage direction grid.</param>
        /// <param name="destinationPoint">The destination point.</param>
        private static bool endDrainagePoint(GridData drainageDirection, GridPoint destinationPoint)
        {
            if (GridPointOnBoundary(drainageDirection.Grid, destinationPoint))
                return true;
            else if (!drainageDirection.Mapping[destinationPoint.I, destinationPoint.J])
                return true;
            else if (Convert.ToInt32(drainageDirection.Values[destinationPoint.I, destinationPoint.J]) == NODRAINAGE_)
                return true;
            else
                return false;
        }

        /// <summary>
        /// Lowers only the exit cell, to the mean of the centre cell and the cell the exit drains
        /// to: centre 10 and downstream 14 give 12. If that leaves the value unchanged it is
        /// dropped by 0.05 instead, so each call alters the grid.
        /// </summary>
        public static void LowerDepression1(GridData gd, GridData drainageDir, DTMDepression dep)
        {
            GridPoint targetPoint = TargetPoint(drainageDir.Values[dep.ExitPoint.I, dep.ExitPoint.J], dep.ExitPoint.I, dep.ExitPoint.J);
            if (GridPointInGrid(gd.Grid, targetPoint))
            {
                var prev = gd.Values[dep.ExitPoint.I, dep.ExitPoint.J];
                gd.Values[dep.ExitPoint.I, dep.ExitPoint.J] = (gd.Values[dep.CenterPoint.I, dep.CenterPoint.J] +
                    gd.Values[targetPoint.I, targetPoint.J]) / 2;
                // The comparison is exact on doubles, so only a mean identical to the previous
                // value triggers the 0.05 drop.
                if (prev == gd.Values[dep.ExitPoint.I, dep.ExitPoint.J])
                    gd.Values[dep.ExitPoint.I, dep.ExitPoint.J] = prev - .05;
            }
            else
            {
                // When the downstream cell is off the grid, an attached debugger is paused and the
                // exit is set 0.01 below the centre's Value property rather than the grid value
                // read in the branch above.
                if (Debugger.IsAttached)
                    Debugger.Break();
                gd.Values[dep.ExitPoint.I, dep.ExitPoint.J] = dep.CenterPoint.Value - 0.01;
            }
        }

        /// <summary>
        /// This methods lowers the depression making a shortest line from inside to outside the depression.
        /// </summary>
        /// <param name="dtm">Dtm to handle.</param>
        /// <param name="drainageDir">Drainage direction dtm.</param>
        /// <param name="dep">Depression to change.</param>
        ///<param name="minSlope">Slope to keep between every point when lowering.</param>
        public static void LowerDepression(GridData dtm, GridData drainageDir, DTMDepression dep, double minSlope,
                                           double minElevation = -99999999)
        {
            // The first step inward is the exit's lowest neighbour that belongs to the depression.
            GridDataPoint nextPoint = null;
            for (int ii = -1; ii <= 1; ii++)
            {
                for (int jj = -1; jj <= 1; jj++)
                {
                    if (!(ii == 0 && jj == 0))
                    {
                        if (GridPointInGrid(dtm.Grid, new GridPoint(dtm.Grid, dep.ExitPoint.I + ii, dep.ExitPoint.J + jj)))
                        {
                            var currentGDP = dtm.GetGridDataPoint(dep.ExitPoint.I + ii, dep.ExitPoint.J + jj);
                            // Contains relies on GridDataPoint equality to match this freshly
                            // fetched point with one stored in the depression.
                            if (dep.GetDepressionPoints().Contains(currentGDP))
                            {
                                if (nextPoint == null || nextPoint.Value > currentGDP.Value)
                                    nextPoint = currentGDP;
                            }
                        }
                    }
                }
            }
            IList<GridDataPoint> depPointsByLevels = new List<GridDataPoint>();
            depPointsByLevels.Add(dep.ExitPoint);

            // Greedy descent: from each path cell move to the lowest depression neighbour not yet
            // on the path, until the centre is reached or no unused neighbour remains. No cell
            // repeats on the path, so the loop always ends.
            while (nextPoint != null && !nextPoint.Equals(dep.CenterPoint))
            {
                depPointsByLevels.Add(nextPoint);
                GridDataPoint next = null;
                for (int ii = -1; ii <= 1; ii++)
                {
                    for (int jj = -1; jj <= 1; jj++)
                    {
                        if (!(ii == 0 && jj == 0))
                        {
                            if (GridPointInGrid(dtm.Grid, new GridPoint(dtm.Grid, nextPoint.I + ii, nextPoint.J + jj)))
                            {
                                var currentGDP = dtm.GetGridDataPoint(nextPoint.I + ii, nextPoint.J + jj);
                                if (dep.GetDepressionPoints().Contains(currentGDP) && !depPointsByLevels.Contains(currentGDP))
                                {
                                    if (next == null || next.Value > currentGDP.Value)
                                        next = currentGDP;
                                }
                            }
                        }
                    }
                }
                nextPoint = next;
            }
            // The centre is appended even when the descent stopped early, and the list is reversed
            // so it runs from centre to exit.
            depPointsByLevels.Add(dep.CenterPoint);
            depPointsByLevels = depPointsByLevels.Reverse().ToList();

            // Total path length is the sum of centre-to-centre distances between consecutive path
            // cells, geodesic on geographic grids and planar otherwise.
            double depLengthPath = 0.0;
            for (int i = 1; i < depPointsByLevels.Count; i++)
            {
                if (dtm.Grid.GeographicCoordinates)
                    depLengthPath += GPSUtility.CalculateDistanceBetweenGPSCoordinates(dtm.Grid.GetCenter(depPointsByLevels[i].I,
                        depPointsByLevels[i].J), dtm.Grid.GetCenter(depPointsByLevels[i - 1].I, depPointsByLevels[i - 1].J));
                else
                    depLengthPath += dtm.Grid.GetCenter(depPointsByLevels[i].I, depPointsByLevels[i].J).Distance(dtm.Grid.GetCenter(
                        depPointsByLevels[i - 1].I, depPointsByLevels[i - 1].J));
            }
            double partialPath = 0.0;
            // The centre keeps its elevation; the exit end becomes the lower of its own elevation
            // and centre minus minSlope × path length, floored at minElevation. Centre 10, exit
            // 12, length 100, minSlope 0.01: min(12, 9) = 9.
            var maxValue = dtm.Values[dep.CenterPoint.I, dep.CenterPoint.J];
            var minValue = Math.Max(Math.Min(dtm.Values[dep.ExitPoint.I, dep.ExitPoint.J], maxValue - minSlope * depLengthPath),
                minElevation);

            // Each path cell after the centre drops linearly with the distance travelled along the
            // path: in the example a cell 50 along gets 10 − 0.5 × 1 = 9.5, and the exit gets
            // exactly minValue.
            for (int i = 1; i < depPointsByLevels.Count; i++)
            {
                if (dtm.Grid.GeographicCoordinates)
                    partialPath += GPSUtility.CalculateDistanceBetweenGPSCoordinates(dtm.Grid.GetCenter(depPointsByLevels[i].I,
                        depPointsByLevels[i].J), dtm.Grid.GetCenter(depPointsByLevels[i - 1].I, depPointsByLevels[i - 1].J));
                else
                    partialPath += dtm.Grid.GetCenter(depPointsByLevels[i].I, depPointsByLevels[i].J).Distance(dtm.Grid.GetCenter(
                        depPointsByLevels[i - 1].I, depPointsByLevels[i - 1].J));
                var change = partialPath / depLengthPath * (maxValue - minValue);
                dtm.Values[depPointsByLevels[i].I, depPointsByLevels[i].J] = maxValue - change;
            }

            // Every other depression cell is then held to at least centreValue + minSlope ×
            // distance from the centre: centre 10, minSlope 0.01, a cell 40 away below 10.4 is
            // raised to 10.4. Higher cells are left alone. The test reads each point's Value
            // property rather than the grid written above.
            foreach (var gdp in dep.GetDepressionPoints())
            {
                if (!gdp.Equals(dep.CenterPoint))
                {
                    double distance;
                    if (dtm.Grid.GeographicCoordinates)
                        distance = GPSUtility.CalculateDistanceBetweenGPSCoordinates(dtm.Grid.GetCenter(gdp.I, gdp.J), dtm.Grid.GetCenter(dep.CenterPoint.I, dep.CenterPoint.J));
                    else
                        distance = dtm.Grid.GetCenter(gdp.I, gdp.J).Distance(dtm.Grid.GetCenter(dep.CenterPoint.I, dep.CenterPoint.J));
                    var change = distance * minSlope + dep.CenterPoint.Value;
                    if (gdp.Value < change)
                        dtm.Values[gdp.I, gdp.J] = change;
                }
            }
        }

        /// <summary>
        /// This methods raises the depression making a shortest line from outside to inside the depression.
        /// </summary>
        /// <param name="dtm">Dtm to handle.</param>
        /// <param name="dep">Depression to change.</param>
        ///<param name="minSlope">Slope to keep between every point when raising.</param> 
        public static void RaiseDepression(GridData dtm, DTMDepression dep, double minSlope)
        {
            // Searches every cell touching the depression for the lowest one outside it, skipping
            // the exit cell; that cell is the next spill level above the current exit.
            GridDataPoint nextPoint = null;
            foreach (GridDataPoint gdpDepression in dep.GetDepressionPoints())
            {
                GridDataPoint depCenter = gdpDepression;
                for (int ii = -1; ii <= 1; ii++)
                {
                    for (int jj = -1; jj <= 1; jj++)
                    {
                        if (GridPointInGrid(dtm.Grid, new GridPoint(dtm.Grid, depCenter.I + ii, depCenter.J + jj)))
                        {
                            var currentGDP = dtm.GetGridDataPoint(depCenter.I + ii, depCenter.J + jj);
                            // Offset (0, 0) is the depression point itself, which fails the
                            // membership test and never qualifies.
                            if (!dep.GetDepressionPoints().Contains(currentGDP) && !dep.ExitPoint.Equals(currentGDP))
                            {
                                if (nextPoint == null || currentGDP.Value < nextPoint.Value)
                                    nextPoint = currentGDP;
                            }
                        }
                    }
                }
            }
            if (nextPoint != null)
            {
                double lowerExitValue = dep.ExitPoint.Value;
                double higherExitValue = nextPoint.Value;
                foreach (GridDataPoint gdpInside in dep.GetDepressionPoints())
                {
                    GridDataPoint depCenter = gdpInside;
                    double exitDistance;
                    double nextDistance;
                    if (dtm.Grid.GeographicCoordinates)
                    {
                        exitDistance = GPSUtility.CalculateDistanceBetweenGPSCoordinates(dtm.Grid.GetCenter(depCenter.I, depCenter.J), dtm.Grid.GetCenter(dep.ExitPoint.I, dep.ExitPoint.J));
                        nextDistance = GPSUtility.CalculateDistanceBetweenGPSCoordinates(dtm.Grid.GetCenter(depCenter.I, depCenter.J), dtm.Grid.GetCenter(nextPoint.I, nextPoint.J));
                    }
                    else
                    {
                        exitDistance = dtm.Grid.GetCenter(depCenter.I, depCenter.J).Distance(dtm.Grid.GetCenter(dep.ExitPoint.I, dep.ExitPoint.J));
                        nextDistance = dtm.Grid.GetCenter(depCenter.I, depCenter.J).Distance(dtm.Grid.GetCenter(nextPoint.I, nextPoint.J));
                    }
                    var minchange = minSlope * exitDistance;
                    // Each cell moves towards a blend of the two levels in which each level is
                    // weighted by the distance to the other point, so cells near the exit stay
                    // near its level. Exit 10, next 14, exitDistance 30, nextDistance 10: (30 × 14
                    // + 10 × 100 / 10) / 40 = (420 + 100) / 40 = 13.
                    var change = (exitDistance * higherExitValue + nextDistance * lowerExitValue) / (exitDistance + nextDistance)
                        - dtm.Values[depCenter.I, depCenter.J];
                    // Math.Max makes the rise at least minSlope × exitDistance, so a cell already
                    // above the blend still rises; a cell at 9 in the example rises by 4 to 13,
                    // because 0.01 × 30 = 0.3 is smaller.
                    dtm.Values[depCenter.I, depCenter.J] = dtm.Values[depCenter.I, depCenter.J] + Math.Max(minchange, change);
                }
            }
            else
            {
                // With no outside neighbour an attached debugger is paused and every depression
                // cell is set to the exit level plus 0.01 per unit of planar distance from the
                // exit; the geodesic distance is not used here even on geographic grids.
                if (Debugger.IsAttached)
                    Debugger.Break();
                double lowerExitValue = dep.ExitPoint.Value;

                foreach (GridDataPoint gdpOutside in dep.GetDepressionPoints())
                {
                    GridDataPoint depCenter = gdpOutside;
                    double exitDistance = dtm.Grid.GetCenter(depCenter.I, depCenter.J).Distance(dtm.Grid.GetCenter(dep.ExitPoint.I, dep.ExitPoint.J));
                    dtm.Values[depCenter.I, depCenter.J] = lowerExitValue + 0.01 * exitDistance;
                }
            }
        }
        #endregion

        #region .: Auxiliar Methods :.
        /// <summary>
        /// True when either index is on the first or last row or column, IUB and JUB being the cell
        /// counts; a point off the grid reports false unless its other index sits on an edge.
        /// </summary>
        public static bool GridPointOnBoundary(Grid grid, GridPoint gp)
        {
            if (((gp.I == 0) || (gp.J == 0)) || ((gp.I == grid.IUB - 1) || (gp.J == grid.JUB - 1)))
                return true;
            else
                return false;
        }

        public static bool GridPointInGrid(Grid grid, GridPoint gp)
        {
            // Range checking is left entirely to Grid.GridPointInGrid.
            return Grid.GridPointInGrid(grid, gp);
        }
        #endregion

        #region. : Design Parameters Analysis :.
        /// <summary>
        /// This method calculates the average slope between cell and its diagonal surrounding cells.
        /// </summary>
        /// <param name="DTM">GridData containing the DTM.</param>
        /// <returns>GridData containig the average slope from each cell to his surroundings.</returns>
        public static GridData BuildCellSlopeFromDTM(GridData DTM)
        {
            // Starting from a copy of the DTM gives the output the same grid; mapped cells are
            // overwritten with slopes and unmapped ones with -99.
            GridData gdCS = GridDataFactory.CopyGridData(DTM);
            for (int i = 0; i < gdCS.Grid.IUB; i++)
            {
                for (int j = 0; j < gdCS.Grid.JUB; j++)
                {
                    if (DTM.Mapping[i, j])
                    {
                        double sumSlope = 0;
                        double minSlope = 0;
                        for (int ii = -1; ii <= 1; ii++)
                        {
                            for (int jj = -1; jj <= 1; jj++)
                            {
                                // ii != 0 && jj != 0 keeps only the four diagonal neighbours;
                                // cardinal neighbours never enter the mean.
                                if (ii != 0 && jj != 0)
                                {
                                    if (GridPointInGrid(DTM.Grid, new GridPoint(DTM.Grid, i + ii, j + jj)) &&
                                        DTM.Mapping[i + ii, j + jj])
                                    {
                                        double dist;
                                        // Coord_tip values 1 and 4 select the geodesic distance
                                        // and every other value the planar one; this test is
                                        // separate from the GeographicCoordinates flag used
                                        // elsewhere.
                                        if ((DTM.Grid.Coord_tip == 1) || (DTM.Grid.Coord_tip == 4))
                                            dist = GPSUtility.CalculateDistanceBetweenGPSCoordinates(DTM.Grid.GetCenter(i + ii, j + jj),
                                                                                                    DTM.Grid.GetCenter(i, j));
                                        else
                                        {
                                            dist = DTM.Grid.GetCenter(i + ii, j + jj).Distance(DTM.Grid.GetCenter(i, j));
                                        }
                                        // Absolute differences are used, so uphill and downhill
                                        // neighbours both add. Differences 2 and 1 over diagonals
                                        // of 14.14 give 0.141 and 0.071, a mean of about 0.106.
                                        sumSlope += Math.Abs(DTM.Values[i + ii, j + jj] - DTM.Values[i, j]) / dist;
                                        // minSlope counts the diagonal neighbours used; it is the
                                        // divisor of the mean, not a slope.
                                        minSlope++;
                                    }
                                }
                            }
                        }
                        // A mapped cell with no mapped diagonal neighbour divides 0 by 0, which
                        // yields NaN in double arithmetic.
                        gdCS.Values[i, j] = sumSlope / (minSlope);
                    }
                    else
                        gdCS.Values[i, j] = -99;
                }
            }
            return gdCS;
        }

        /// <summary>
        /// This method returns a GridData containing soil depth (V1).
        /// </summary>
        /// <param name="cellSlope">Initial grid data.</param>
        /// <param name="minDepth">Minimum depth.</param>
        /// <param name="maxDepth">Maximum depth.</param>
        /// <param name="maxSlope">Maximum slope.</param>
        /// <returns>GridData with the final result.</returns>
        public static GridData BuildSoilDepthFromSlope(GridData cellSlope, double minDepth, double maxDepth, double maxSlope)
        {
            // The output is a fresh GridData on the same grid; mapping is copied cell by cell and
            // unmapped cells get -99.
            GridData gdSoilDepth = new GridData(cellSlope.Grid);
            for (int i = 0; i < cellSlope.Grid.IUB; i++)
            {
                for (int j = 0; j < cellSlope.Grid.JUB; j++)
                {
                    gdSoilDepth.Mapping[i, j] = cellSlope.Mapping[i, j];
                    if (gdSoilDepth.Mapping[i, j])
                    {
                        if (cellSlope.Values[i, j] < maxSlope)
                        {
                            // Depth falls linearly from maxDepth at slope 0 to minDepth at
                            // maxSlope, rounded to two decimals: minDepth 1, maxDepth 3, maxSlope
                            // 0.5 and slope 0.25 give 3 − 0.5 × 2 = 2.00. Slopes at or above
                            // maxSlope take minDepth.
                            gdSoilDepth.Values[i, j] = Math.Round(maxDepth - cellSlope.Values[i, j] / maxSlope * (maxDepth - minDepth), 2);
                        }
                        else
                            gdSoilDepth.Values[i, j] = minDepth;
                    }
                    else
                        gdSoilDepth.Values[i, j] = -99;
                }
            }
            return gdSoilDepth;
        }

        /// <summary>
        /// Scape Target from Soil Depth
        /// </summary>
        public static GridData BuildBottomFromTopAndDepth(GridData dtm, GridData soilDepth)
        {
            // soilDepth is read at the DTM's indices, so both grids must share dimensions; top 120
            // and depth 1.5 give a bottom of 118.5, and unmapped DTM cells get -99.
            GridData gdBT = new GridData(dtm.Grid);
            for (int i = 0; i < dtm.Grid.IUB; i++)
            {
                for (int j = 0; j < dtm.Grid.JUB; j++)
                {
                    gdBT.Mapping[i, j] = dtm.Mapping[i, j];
                    if (gdBT.Mapping[i, j])
                    {
                        gdBT.Values[i, j] = dtm.Values[i, j] - soilDepth.Values[i, j];
                    }
                    else
                        gdBT.Values[i, j] = -99;
                }
            }
            return gdBT;
        }

        /// <summary>
        /// Build Initial WaterTable
        /// </summary>
        public static GridData BuildConstantValue(GridData gd, double value)
        {
            // Only the mapping of gd is used; its values are ignored, mapped cells get value and
            // the rest -99.
            GridData newSoilDepth = new GridData(gd.Grid);
            for (int i = 0; i < gd.Grid.IUB; i++)
            {
                for (int j = 0; j < gd.Grid.JUB; j++)
                {
                    newSoilDepth.Mapping[i, j] = gd.Mapping[i, j];
                    if (newSoilDepth.Mapping[i, j])
                    {
                        newSoilDepth.Values[i, j] = value;
                    }
                    else
                        newSoilDepth.Values[i, j] = -99;
                }
            }
            return newSoilDepth;
        }

        /// <summary>
        /// Builds the initial water table subtracting the soil depth, scaled by a coefficient, from the DTM.
        /// </summary>
        public static GridData BuildInitialWaterTableFromTopAndDepth(GridData dtm, GridData soilDepth, double coef)
        {
            GridData gdIWT = new GridData(dtm.Grid);
            for (int i = 0; i < dtm.Grid.IUB; i++)
            {
                for (int j = 0; j < dtm.Grid.JUB; j++)
                {
                    gdIWT.Mapping[i, j] = dtm.Mapping[i, j];
                    if (gdIWT.Mapping[i, j])
                    {
                        // Depth is scaled before subtraction: top 100, depth 2, coef 0.5 give 99,
                        // so coef 0 puts the water table at the surface and coef 1 at the bottom
                        // that BuildBottomFromTopAndDepth would give.
                        gdIWT.Values[i, j] = dtm.Values[i, j] - soilDepth.Values[i, j] * coef;
                    }
                    else
                        gdIWT.Values[i, j] = -99;
                }
            }
            return gdIWT;
        }

        /// <summary>
        /// Copy values and mapping from grid Origen to grid Destination.
        /// </summary>
        public static void CopyGridDataValues(GridData origen, GridData destination)
        {
            // Loops over origen's dimensions, so destination must be at least as large; mapping
            // and value are copied together and overwrite whatever destination held.
            for (int i = 0; i < origen.Grid.IUB; i++)
            {
                for (int j = 0; j < origen.Grid.JUB; j++)
                {
                    destination.Mapping[i, j] = origen.Mapping[i, j];
                    destination.Values[i, j] = origen.Values[i, j];
                }
            }
        }

        /// <summary>
        /// Sets the non compute data.
        /// </summary>
        /// <param name="gd">The grid data.</param>
        /// <param name="nonComputePolygons">The non compute polygons.</param>
        public static void SetNonComputePoints(GridData gd, IGeometryCollection nonComputePolygons, double fillValue)
        {
            // Geometries are applied one after another, and null or empty members are skipped.
            for (int geometryInd = 0; geometryInd < nonComputePolygons.NumGeometries; geometryInd++)
            {
                var geometry = nonComputePolygons.GetGeometryN(geometryInd);
                if (geometry == null || geometry.IsEmpty)
                    continue;

                // The parallel loop runs over columns j and each task owns a whole column, so no
                // two tasks write the same [i, j] cell.
                Parallel.For(0, gd.Grid.JUB, j =>
                {
                    for (int i = 0; i < gd.Grid.IUB; i++)
                    {
                        // Cells already unmapped, from the input or from an earlier geometry, are
                        // not tested again.
                        if (gd.Mapping[i, j])
                        {
                            var polygon = gd.Grid.GetPolygon(i, j);
                            if (geometry.Contains(polygon))
                            {
                                gd.Mapping[i, j] = false;
                                gd.Values[i, j] = fillValue;
                            }
                            else if (geometry.Intersects(polygon))
                            {
                                var inter = geometry.Intersection(polygon);
                                // A partly covered cell is excluded only when more than a quarter
                                // of its area is covered: overlap 30 on a cell of area 100
                                // excludes it, 20 does not.
                                if (inter.Area > polygon.Area / 4)
                                {
                                    gd.Mapping[i, j] = false;
                                    gd.Values[i, j] = fillValue;
                                }
                            }
                        }
                    }
                });
            }
        }

        /// <summary>
        /// Cuts the polygon into strips across the longer side of its envelope: that extent is
        /// split into 100 equal intervals and a cut is drawn at each inner step, about 99 cuts
        /// since the loop bound is a floating-point comparison.
        /// </summary>
        public static IMultiPolygon GetSplittedPolygons(IPolygon polygon)
        {
            var lines = new List<IPolygon>();
            if (polygon.EnvelopeInternal.MaxX - polygon.EnvelopeInternal.MinX > polygon.EnvelopeInternal.MaxY - polygon.EnvelopeInternal.MinY)
            // x is the bigger extent
            {
                var intervals = (polygon.EnvelopeInternal.MaxX - polygon.EnvelopeInternal.MinX) / 100.0;
                for (double i = polygon.EnvelopeInternal.MinX + intervals; i <= polygon.EnvelopeInternal.MaxX - intervals; i += intervals)
                {
                    var verts = new Coordinate[2];
                    verts[0] = new Coordinate(i, polygon.EnvelopeInternal.MinY);
                    verts[1] = new Coordinate(i, polygon.EnvelopeInternal.MaxY);
                    var line = new LineString(verts);
                    // Each cut line is buffered by 1E-9 into a very thin polygon so Difference can
                    // remove it, leaving the polygon as separate strips.
                    lines.Add(line.Buffer(1E-9) as IPolygon);
                }
            }
            else // y is the bigger extent
            {
                var intervals = (polygon.EnvelopeInternal.MaxY - polygon.EnvelopeInternal.MinY) / 100.0;
                for (double i = polygon.EnvelopeInternal.MinY + intervals; i <= polygon.EnvelopeInternal.MaxY - intervals; i += intervals)
                {
                    var verts = new Coordinate[2];
                    verts[0] = new Coordinate(polygon.EnvelopeInternal.MinX, i);
                    verts[1] = new Coordinate(polygon.EnvelopeInternal.MaxX, i);
                    var line = new LineString(verts);
                    lines.Add(line.Buffer(1E-9) as IPolygon);
                }
            }
            IMultiPolygon mp = new MultiPolygon(lines.ToArray());
            // The as cast yields null whenever Difference returns a geometry that is not a
            // multipolygon, such as a single Polygon.
            return polygon.Difference(mp) as IMultiPolygon;
        }

        /// <summary>
        /// Walks the members recursively, splits each polygon with GetSplittedPolygons and folds
        /// the pieces into multiPolygon by Union; a null starting value takes the first split
        /// result as is, and the Union result is cast with as, giving null if it is not a
        /// multipolygon.
        /// </summary>
        private static void GetMultiPolygon(IMultiPolygon geometry, ref IMultiPolygon multiPolygon)
        {
            var gcl = geometry.Geometries;
            foreach (var g in gcl)
            {
                if (g is IPolygon)
                {
                    if (multiPolygon == null)
                        multiPolygon = GetSplittedPolygons(g as IPolygon);
                    else
                        multiPolygon = (multiPolygon.Union(GetSplittedPolygons(g as IPolygon))) as IMultiPolygon;
                }
                else if (g is IMultiPolygon)
                {
                    GetMultiPolygon(g as IMultiPolygon, ref multiPolygon);
                }
            }
        }
        #endregion
        /// <summary>
        /// Returns only diagonal neighbours that exist and are mapped, so at most four points;
        /// cardinal neighbours are excluded by ii != 0 &amp;&amp; jj != 0.
        /// </summary>
        public static IList<GridDataPoint> GetSurroundingPoint(GridData dtm, int i, int j)
        {
            IList<GridDataPoint> points = new List<GridDataPoint>();
            for (int ii = -1; ii <= 1; ii++)
            {
                for (int jj = -1; jj <= 1; jj++)
                {
                    if (ii != 0 && jj != 0)
                    {
                        if (GridPointInGrid(dtm.Grid, new GridPoint(dtm.Grid, i + ii, j + jj)) && dtm.Mapping[i + ii, j + jj])
                        {
                            points.Add(dtm.GetGridDataPoint(i + ii, j + jj));
                        }
                    }
                }
            }
            return points;
        }

        public static void ExportGridDataToXYZ(string gridDataFile, string xyzFile)
        {
            // Loads the grid from its file and hands it to the overload below.
            ExportGridDataToXYZ(new GridData(gridDataFile), xyzFile);
        }
        public static void ExportGridDataToXYZ(GridData gridData, string xyzFile)
        {
            // Only DefinedGridDataPoints are exported, as their centre points, and the grid's
            // projection string is carried into the XYZ output.
            var Points = gridData.DefinedGridDataPoints.Select(gdp => gdp.CenterPoint).ToArray();
            new XYZPoints(Points) { ProjProjectionString = gridData.Grid.ProjProjectionString}.SaveAs(xyzFile);
        }

        public static GridData MinimumValuesFromList(IList<GridData> gridDatas)
        {
            // The first grid supplies shape and mapping, so the list needs at least one grid and
            // all grids must share its dimensions; values at or below 1E-10 count as empty
            // throughout.
            GridData minMinmumValues = GridDataFactory.CreateBaseMatrix(gridDatas[0], -99, 0);

            foreach (var arrivialTime in gridDatas)
            {
                // Grids are processed one after another, each in parallel over rows i; every task
                // writes only its own row.
                Parallel.For(0, minMinmumValues.Grid.IUB, i =>
                {
                    for (int j = 0; j < minMinmumValues.Grid.JUB; j++)
                    {
                        if (minMinmumValues.Mapping[i, j])
                        {
                            // For each mapped cell the smallest positive value across the list is
                            // kept: values 5, 0 and 3 give 3. A cell with no positive value keeps
                            // its base value from CreateBaseMatrix.
                            if (arrivialTime.Values[i, j] > 0.0000000001)
                            {
                                // A current result at or below the threshold means nothing has
                                // been stored yet, so the new value is taken directly.
                                if (minMinmumValues.Values[i, j] > 0.0000000001)
                                    minMinmumValues.Values[i, j] = Math.Min(minMinmumValues.Values[i, j], arrivialTime.Values[i, j]);
                                else
                                    minMinmumValues.Values[i, j] = arrivialTime.Values[i, j];
                            }
                        }
                    }
                });
            }
            return minMinmumValues;
        }

        /// <summary>
        /// Gives, per mapped cell, the percentage of grids holding a value above 1E-10: present in
        /// 2 of 5 grids gives 40.
        /// </summary>
        public static GridData ProbabilityFromList(IList<GridData> gridDatas)
        {
            GridData countValues = GridDataFactory.CreateBaseMatrix(gridDatas[0], -99, 0);
            foreach (var arrivialTime in gridDatas)
            {
                Parallel.For(0, countValues.Grid.IUB, i =>
                {
                    for (int j = 0; j < countValues.Grid.JUB; j++)
                    {
                        if (countValues.Mapping[i, j] && arrivialTime.Values[i, j] > 0.0000000001)
                        {
                            // Each hit adds one to the value CreateBaseMatrix started the cell
                            // with, and grids are counted one after another so rows never race.
                            countValues.Values[i, j]++;
                        }
                    }
                });
            }
            Parallel.For(0, countValues.Grid.IUB, i =>
            {
                for (int j = 0; j < countValues.Grid.JUB; j++)
                {
                    if (countValues.Mapping[i, j])
                    {
                        // The division runs only after all grids are counted; gridDatas.Count is
                        // the number of grids, whether or not each one covers the cell.
                        countValues.Values[i, j] = (countValues.Values[i, j] / gridDatas.Count) * 100;
                    }
                }
            });

            return countValues;
        }

        public static GridData FlagForValuesDifferentZero(GridData gridData)
        {
            // Only strictly positive mapped values are flagged with 1; zero, negative and unmapped
            // cells keep the base value from CreateBaseMatrix.
            GridData flagged = GridDataFactory.CreateBaseMatrix(gridData, -99, 0);

            Parallel.For(0, gridData.Grid.IUB, i =>
            {
                for (int j = 0; j < gridData.Grid.JUB; j++)
                {
                    if (gridData.Mapping[i, j])
                    {
                        if (gridData.Values[i, j] > 0)
                            flagged.Values[i, j] = 1;
                    }
                }
            });

            return flagged;
        }

        /// <summary>
        /// Burns each river line into the DTM loaded from file: the line is oriented downhill, each
        /// vertex gets the lowest nearby DTM value minus burnInDepth while keeping a fall of
        /// sideSlope, and unmapped cells the line crosses are filled from the two nearest vertices.
        /// The grid is saved to finalGridDataPath.
        /// </summary>
        public static void RiverBurnIn_v2(string xmlLinesFilePath, string originalGridDataPath, string finalGridDataPath, double bufferDistance, double burnInDepth, double sideSlope)
        {
            var rivers = NamedGeometryCollection.Load(xmlLinesFilePath);
            GridData dtm = new GridData(originalGridDataPath);
            // riverParsedPoints is declared outside the river loop, so it collects vertices of
            // every river; the first vertex of a later river is capped against the last vertex of
            // the previous one, and filling draws on all rivers handled so far.
            var riverParsedPoints = new List<IPoint>();
            foreach (var river in rivers.NamedGeometries)
            {
                int k = 0;
                var riverPoints = river.Geometry.Coordinates;

                var start = new Point(river.Geometry.Coordinates[0].X, river.Geometry.Coordinates[0].Y);
                var end = new Point(river.Geometry.Coordinates[river.Geometry.Coordinates.Count() - 1].X, river.Geometry.Coordinates[river.Geometry.Coordinates.Count() - 1].Y);

                // Distances here are geodesic, compared with bufferDistance in the units that
                // method returns. Average throws InvalidOperationException when no defined cell
                // lies within the buffer of an end.
                var startValues = dtm.DefinedGridDataPoints.Where(gdp => GPSUtility.CalculateDistanceBetweenGPSCoordinates(start, gdp.CenterPoint) < bufferDistance).Select(gdp => gdp.Value);
                var endValues = dtm.DefinedGridDataPoints.Where(gdp => GPSUtility.CalculateDistanceBetweenGPSCoordinates(end, gdp.CenterPoint) < bufferDistance).Select(gdp => gdp.Value);

                var avgStartValues = startValues.Average();
                var avgEndValues = endValues.Average();

                // Reversing makes the vertices run from the higher end towards the lower one.
                if (avgStartValues < avgEndValues) //The line is upside-down, must reverse its points
                    riverPoints = riverPoints.Reverse().ToArray();

                foreach (var p in riverPoints)
                {
                    Console.WriteLine(river.Name + ": " + k + " of " + river.Geometry.Coordinates.Count());
                    IPoint pt = new Point(p.X, p.Y);
                    // Candidates are sorted ascending, so First is the lowest defined cell near
                    // the vertex; a vertex with no cell within the buffer is skipped.
                    var pvalues = dtm.DefinedGridDataPoints.Where(gdp => GPSUtility.CalculateDistanceBetweenGPSCoordinates(pt, gdp.CenterPoint) < bufferDistance).OrderBy(gdp => gdp.Value).ToList();
                    if (pvalues.Count() > 0)
                    {
                        var pvalue = pvalues.First().Value - burnInDepth;
                        // Each vertex is also kept at least sideSlope × distance below the
                        // previous parsed one: previous 50, 100 units away, sideSlope 0.01 caps it
                        // at 49.
                        if (riverParsedPoints.Count() > 0)
                            pvalue = Math.Min(pvalue, riverParsedPoints.Last().Z - sideSlope * GPSUtility.CalculateDistanceBetweenGPSCoordinates(riverParsedPoints.Last(), pt));
                        riverParsedPoints.Add(new Point(pt.X, pt.Y, pvalue));
                    }
                    k++;
                }

                // Only unmapped cells whose polygon the line crosses are written; the parsed
                // elevations reach the grid solely through these cells, and mapped cells keep
                // their values.
                var undefinedPoints = dtm.UndefinedGridDataPoints.Where(gdp => river.Geometry.Intersects(gdp.Polygon)).ToList();

                foreach (var intersectionPoint in undefinedPoints)
                {
                    var interestingPoints = riverParsedPoints;
                    // At least two parsed points are needed. Inverse-distance blend of the two
                    // nearest, by planar distance: Z 10 at distance 1 and Z 12 at distance 3 give
                    // (10 × 3 + 12 × 1) / 4 = 10.5, after which the cell is marked mapped.
                    var final = interestingPoints.OrderBy(p => p.Distance(intersectionPoint.CenterPoint)).ToList();
                    double dist1 = intersectionPoint.CenterPoint.Distance(final[0]);
                    double dist2 = intersectionPoint.CenterPoint.Distance(final[1]);
                    dtm.Values[intersectionPoint.I, intersectionPoint.J] = (final[0].Z * dist2 + final[1].Z * dist1) / (dist1 + dist2);
                    dtm.Mapping[intersectionPoint.I, intersectionPoint.J] = true;
                }
            }
            dtm.SaveAs(finalGridDataPath);
        }

        /// <summary>
        /// Carves each river into the DTM along the cells its densified line passes through,
        /// forcing a fall of at least minSlope per unit distance from cell to cell, then sets every
        /// other crossed cell to its lowest diagonal neighbour. The grid is saved to
        /// finalGridDataPath.
        /// </summary>
        public static void RiverBurnIn_v3(string xmlLinesFilePath, string originalGridDataPath, string finalGridDataPath, double minSlope)
        {
            var rivers = NamedGeometryCollection.Load(xmlLinesFilePath);
            GridData dtm = new GridData(originalGridDataPath);
            // Densifying at half the smallest grid spacing keeps consecutive vertices less than a
            // cell apart, so the walk below moves between neighbouring cells.
            var riverSegment = dtm.Grid.MinGridSpacing;
            foreach (var river in rivers.NamedGeometries)
            {
                // undefinedPoints holds every cell whose polygon the river crosses, mapped or not,
                // collected before any value changes.
                var undefinedPoints = dtm.GridDataPoints.Where(gdp => river.Geometry.Intersects(gdp.Polygon)).ToList();
                var densifiedLine = Densifier.Densify(river.Geometry, riverSegment / 2) as ILineString;

                var startPoint = dtm.Grid.GetGridPoint(densifiedLine.StartPoint.Coordinate);
                var gdpSP = dtm.GetGridDataPoint(startPoint);
                // The start cell keeps its own value and anchors the descent.
                var previousValue = gdpSP.Value;
                IList<GridDataPoint> riverPoints = new List<GridDataPoint>();
                riverPoints.Add(gdpSP);
                foreach (var c in densifiedLine.Coordinates)
                {
                    var gridPoint = dtm.Grid.GetGridPoint(c);
                    // Vertices outside the grid are skipped, and so are vertices still in the
                    // current cell, so each change of cell is one step.
                    if (gridPoint != null)
                        if (gridPoint.I != gdpSP.I || gridPoint.J != gdpSP.J)
                        {
                            var distance = GPSUtility.CalculateDistanceBetweenGPSCoordinates(gridPoint.CenterPoint, gdpSP.CenterPoint);
                            // Each new cell takes the lower of its own value and the previous
                            // value minus minSlope × geodesic distance: previous 50, distance 30,
                            // minSlope 0.01 gives 49.7 for a cell at 55, or keeps 49 for a cell at
                            // 49.
                            previousValue = Math.Min(dtm.Values[gridPoint.I, gridPoint.J], previousValue - distance * minSlope);
                            dtm.Values[gridPoint.I, gridPoint.J] = previousValue;
                            gdpSP = dtm.GetGridDataPoint(gridPoint);
                            riverPoints.Add(gdpSP);
                        }
                }

                foreach (var intersectionPoint in undefinedPoints)
                {
                    // Crossed cells the walk did not carve take the value of their lowest diagonal
                    // neighbour, read after carving, so they may take a carved value.
                    if (!riverPoints.Any(x => x.I == intersectionPoint.I && x.J == intersectionPoint.J))
                    {
                        dtm.Values[intersectionPoint.I, intersectionPoint.J] = GetSurroundingPoint(dtm, intersectionPoint.I, intersectionPoint.J).OrderBy(x => x.Value).First().Value;
                    }
                }
            }
            dtm.SaveAs(finalGridDataPath);
        }

        /// <summary>
        /// Returns an empty string on success. Any exception inside the try, including those thrown
        /// for unusable input, is caught and its message returned, and in that case the grid is not
        /// saved.
        /// </summary>
        public static string RiverBurnIn_v4(IGeometryCollection gcLines, IGeometryCollection gcPolygons, GridData dtm, string finalGridDataPath, double bufferDistance, int edgesMethod, double burnInDepth, GridDataFactory.GridInterpolationMethods interpolationMethod,
            int iwdInterpolation, double fillValue, string triangleFile, bool extrapolate, double xyzOffset, IProgress<Tuple<int, string>> progress)
        {
            string exceptionMessage = "";
            try
            {
                // The tolerance is one maximum grid spacing, wide enough to reach the cells
                // bordering each polygon.
                double toleranceDistance = dtm.Grid.MaxGridSpacing;
                progress.Report(new Tuple<int, string>(50, "Defining points to reinterpolate..."));
                IList<Coordinate> pointsToInterpolate = new List<Coordinate>();
                // With polygons, the anchor points for interpolation are centres of defined cells
                // within the tolerance of a polygon but not inside it: a ring of known values
                // around each area to be rebuilt. Union keeps each coordinate once.
                if (gcPolygons != null)
                {
                    foreach (var polygon in gcPolygons.Geometries)
                    {
                        pointsToInterpolate = pointsToInterpolate.Union(
                            dtm.DefinedGridDataPoints.Where(gdp => gdp.CenterPoint.Distance(polygon) < toleranceDistance
                            && !polygon.Contains(gdp.CenterPoint)).Select(gdp => gdp.CenterPoint.Coordinate)).ToList();
                    }
                    // With several polygons, centres inside any of them are removed again, since a
                    // ring cell of one polygon may lie inside another.
                    if (gcPolygons.Count > 1)
                        foreach (var polygon in gcPolygons.Geometries)
                        {
                            pointsToInterpolate = pointsToInterpolate.Except(
                            dtm.DefinedGridDataPoints.Where(gdp => polygon.Contains(gdp.CenterPoint)).Select(gdp => gdp.CenterPoint.Coordinate)).ToList();
                        }

                    if (!pointsToInterpolate.Any())
                    {
                        throw new Exception("The polygons provided for interpolated area have higher extent than domain. Please resend other.");
                    }
                }

                progress.Report(new Tuple<int, string>(60, "Defining river points elevations..."));
                foreach (var lineString in gcLines.Geometries)
                {
                    if (lineString is ILineString)
                    {
                        // Lines are snapped to chains of cell centres first, so every elevation
                        // computed below belongs to a whole cell.
                        var roadLineString = AdjustLineToCenterGridPoints(lineString as ILineString, dtm.Grid);
                        var start = new Point(roadLineString.Coordinates[0].X, roadLineString.Coordinates[0].Y);
                        var end = new Point(roadLineString.Coordinates[roadLineString.Coordinates.Count() - 1].X, roadLineString.Coordinates[roadLineString.Coordinates.Count() - 1].Y);

                        var initialPointValues = new List<double>();
                        double pStart = 0;
                        double pEnd = 0;
                        bool firstError = false;
                        // edgesMethod 0 takes the mean of defined cells within bufferDistance of
                        // each end; any other value takes the lowest such cell. Distances are
                        // geodesic or planar according to the grid's flag.
                        if (edgesMethod == 0) //continue with  average on burnIn distance from point
                        {
                            initialPointValues = dtm.DefinedGridDataPoints.Where(gdp => GPSUtility.CalculateDistanceBetweenCoordinates(start, gdp.CenterPoint, dtm.Grid.GeographicCoordinates) < bufferDistance).Select(gdp => gdp.Value).ToList();
                            if (initialPointValues.Count > 0)
                            {
                                pStart = initialPointValues.Average();
                            }
                            else
                            {
                                firstError = true;
                            }
                            initialPointValues = dtm.DefinedGridDataPoints.Where(gdp => GPSUtility.CalculateDistanceBetweenCoordinates(end, gdp.CenterPoint, dtm.Grid.GeographicCoordinates) < bufferDistance)
                                .Select(gdp => gdp.Value).ToList();
                            if (initialPointValues.Count > 0)
                            {
                                pEnd = initialPointValues.Average();
                            }
                            else
                            {
                                firstError = true;
                            }
                        }
                        else // over filters first grid point
                        {
                            initialPointValues = dtm.DefinedGridDataPoints.Where(gdp =>
                                GPSUtility.CalculateDistanceBetweenCoordinates(start, gdp.CenterPoint, dtm.Grid.GeographicCoordinates) < bufferDistance).OrderBy(gdp => gdp.Value).Select(gdp => gdp.Value).ToList();
                            if (initialPointValues.Count > 0)
                            {
                                pStart = initialPointValues.First();
                            }
                            else
                            {
                                firstError = true;
                            }
                            initialPointValues = dtm.DefinedGridDataPoints.Where(gdp => GPSUtility.CalculateDistanceBetweenCoordinates(end, gdp.CenterPoint, dtm.Grid.GeographicCoordinates) < bufferDistance)
                                .OrderBy(gdp => gdp.Value).Select(gdp => gdp.Value).ToList();
                            if (initialPointValues.Count > 0)
                            {
                                pEnd = initialPointValues.First();
                            }
                            else
                            {
                                firstError = true;
                            }
                        }

                        // Both ends need at least one cell in reach; otherwise the exception below
                        // ends the whole call with its message.
                        if (firstError)
                        {
                            throw new Exception("Could not find topography values near line start or end with the defined Burn-In distance. " +
                                "Please increase the 'Over Buffer Distance' parameter or avoid defining line edges in non compute areas");
                        }

                        var riverCoordinates = roadLineString.Coordinates;

                        double partialP;
                        double lineSlope;
                        // The line is oriented from its higher end to its lower one, and lineSlope
                        // is the end-to-end drop over the line length: pStart 100, pEnd 80 over
                        // 1000 give 0.02.
                        if (pStart < pEnd) //The line is upside-down, must reverse its points
                        {
                            riverCoordinates = riverCoordinates.Reverse().ToArray();
                            partialP = pEnd - burnInDepth;
                            lineSlope = (pEnd - pStart) / GPSUtility.CalculateDistanceAlongGPSLine(roadLineString);
                        }
                        else
                        {
                            // The first vertex starts burnInDepth below the higher end: 100 − 2 =
                            // 98 in the example.
                            partialP = pStart - burnInDepth;
                            lineSlope = (pStart - pEnd) / GPSUtility.CalculateDistanceAlongGPSLine(roadLineString);
                        }
                        //con interpolación IDW completa los valores en el medio !

                        var pointsProcessed = new List<Coordinate>();
                        foreach (var p in riverCoordinates)
                        {
                            IPoint pt = new Point(p.X, p.Y);
                            // Every later vertex drops by lineSlope times its distance from the
                            // previous one: a vertex 250 along lies at 98 − 5 = 93, and the lower
                            // end lands about burnInDepth below pEnd.
                            if (pointsProcessed.Any())
                                partialP = pointsProcessed.Last().Z - lineSlope * GPSUtility.CalculateDistanceBetweenGPSCoordinates(pointsProcessed.Last(), pt.Coordinate);
                            pointsProcessed.Add(new Coordinate(pt.X, pt.Y, partialP));
                        }

                        // The burned vertices join the anchor points; Union drops one whose
                        // coordinate equals a point already present.
                        pointsToInterpolate = pointsToInterpolate.Union(pointsProcessed.Select(points => points.CoordinateValue)).ToList();
                    }
                }

                // With polygons, cells inside them are rebuilt from the anchor and river points by
                // the chosen method; without polygons each river point is written straight into
                // the cell containing it.
                if (gcPolygons != null)
                {
                    progress.Report(new Tuple<int, string>(70, "Interpolating..."));
                    switch (interpolationMethod)
                    {
                        case GridDataFactory.GridInterpolationMethods.InverseWeightedDistance:
                            GridDataFactory.FillGridDataByIWD(dtm, pointsToInterpolate, iwdInterpolation, gcPolygons);
                            break;
                        case GridDataFactory.GridInterpolationMethods.Triangulation:
                            GridDataFactory.FillGridDataByTriangulation(dtm, pointsToInterpolate, fillValue, dtm.Grid.MinGridSpacing, triangleFile, extrapolate,gcPolygons);
                            break;
                    }
                }
                else
                {
                    progress.Report(new Tuple<int, string>(80, "Filling Grid Data with river points elevations..."));
                    foreach (var point in pointsToInterpolate)
                    {
                        var gridPoint = dtm.Grid.GetGridPoint(point);
                        var gdp = dtm.GetGridDataPoint(gridPoint);
                        // Points falling in the same cell overwrite one another, the last one
                        // winning.
                        dtm.Values[gdp.I, gdp.J] = point.Z;
                    }
                }

                dtm.SaveAs(finalGridDataPath);
            }
            catch (Exception ex)
            {
                exceptionMessage = ex.Message;
            }

            return exceptionMessage;
        }

        /// <summary>
        /// Resamples onto newGrid: the mapping comes from the original cell under each new centre,
        /// and values are interpolated from mapped original cell centres near the new grid.
        /// </summary>
        public static GridData ReinterpolateToNewGrid(GridData originalGridData, Grid newGrid, int interpolationMethod, IPolygon polygonAreaToRemove = null, IPolygon polygonAreaToKeep = null)
        {
            GridData newGridData = new GridData(newGrid);
            ApplyMappingToNewGridData(originalGridData, newGridData);

            double expansionEnvelopePercentage = 10;
            var expandedEnvelope = newGridData.Grid.Envelope.Clone();
            // ExpandBy grows each side by 10% of the width and height, so a grid 1000 wide gains
            // 100 on the left and on the right; source cells just outside newGrid still feed the
            // interpolation along its edges.
            expandedEnvelope.ExpandBy(expansionEnvelopePercentage / 100 * expandedEnvelope.Width, expansionEnvelopePercentage / 100 * expandedEnvelope.Height);

            var points = originalGridData.MappedGridDataPoints.Where(x => expandedEnvelope.Intersects(x.Polygon.EnvelopeInternal)).ToList();

            IList<Coordinate> pointsToInterpolate = new List<Coordinate>();

            // With neither polygon every nearby centre is used. Otherwise a centre is used if its
            // cell touches polygonAreaToKeep or is not fully inside polygonAreaToRemove; the two
            // sets are joined, so passing either test is enough.
            if ((polygonAreaToKeep == null) && (polygonAreaToRemove == null))
            {
                pointsToInterpolate = pointsToInterpolate.Union(points.Select(gdp => gdp.CenterPoint.Coordinate)).ToList();
            }
            else {
                if (polygonAreaToKeep != null)
                {
                    pointsToInterpolate = pointsToInterpolate.Union(
                        points.Where(gdp => polygonAreaToKeep.Intersects(gdp.Polygon)).Select(gdp => gdp.CenterPoint.Coordinate)).ToList();
                }
                if (polygonAreaToRemove != null)
                {
                    pointsToInterpolate = pointsToInterpolate.Union(
                        points.Where(gdp => !polygonAreaToRemove.Contains(gdp.Polygon)).Select(gdp => gdp.CenterPoint.Coordinate)).ToList();

                }
            }
            // Codes 0 to 2 call FillGridDataByIWD with the code as its third argument, 3
            // triangulation, 4 FillGridDataByRfd and 5 nearest; any other code returns newGridData
            // with only the mapping applied.
            switch (interpolationMethod)
            {
                case 0:
                    GridDataFactory.FillGridDataByIWD(newGridData, pointsToInterpolate, 0);
                    break;
                case 1:
                    GridDataFactory.FillGridDataByIWD(newGridData, pointsToInterpolate, 1);
                    break;
                case 2:
                    GridDataFactory.FillGridDataByIWD(newGridData, pointsToInterpolate, 2);
                    break;
                case 3:
                    GridDataFactory.FillGridDataByTriangulation(newGridData, pointsToInterpolate,-95,double.NaN,null);
                    break;
                case 4:
                    GridDataFactory.FillGridDataByRfd(newGridData, pointsToInterpolate, 100, 2);
                    break;
                case 5:
                    GridDataFactory.FillGridDataByNearest(newGridData, pointsToInterpolate);
                    break;
            }
            return newGridData;
        }

        /// <summary>
        /// The original cell containing each new centre supplies the mapping; new cells whose
        /// centre falls outside the original grid keep the mapping GridData starts with.
        /// </summary>
        public static void ApplyMappingToNewGridData(GridData originalGridData, GridData newGridData)
        {
            for (int i = 0; i < newGridData.Grid.IUB; i++)
            {
                for (int j = 0; j < newGridData.Grid.JUB; j++)
                {
                    GridPoint gdp = originalGridData.Grid.GetGridPoint(newGridData.Grid.CenterPoint(i, j));
                    if (gdp != null)
                    {
                        newGridData.Mapping[i, j] = originalGridData.Mapping[gdp.I, gdp.J];
                    }
                }
            }
        }

        /// <summary>
        /// Same lookup per column, copied for every layer k of the original grid, so the new grid
        /// must have at least that many layers.
        /// </summary>
        public static void ApplyMappingToNewGridData(GridData3D originalGridData, GridData3D newGridData)
        {
            for (int i = 0; i < newGridData.Grid.IUB; i++)
            {
                for (int j = 0; j < newGridData.Grid.JUB; j++)
                {
                    GridPoint gdp = originalGridData.Grid.GetGridPoint(newGridData.Grid.CenterPoint(i, j));
                    if (gdp != null)
                    {
                        for (int k = 0; k < originalGridData.KUB; k++)
                        {
                            newGridData.Mapping[i, j, k] = originalGridData.Mapping[gdp.I, gdp.J, k];
                        }
                    }
                }
            }
        }

        /// <summary>
        /// As ApplyMappingToNewGridData, but the value of the containing cell is copied as well, a
        /// nearest-cell resampling without interpolation.
        /// </summary>
        public static void ApplyMappingAndValuesToNewGridData(GridData originalGridData, GridData newGridData)
        {
            for (int i = 0; i < newGridData.Grid.IUB; i++)
            {
                for (int j = 0; j < newGridData.Grid.JUB; j++)
                {
                    GridPoint gdp = originalGridData.Grid.GetGridPoint(newGridData.Grid.CenterPoint(i, j));
                    if (gdp != null)
                    {
                        newGridData.Mapping[i, j] = originalGridData.Mapping[gdp.I, gdp.J];
                        newGridData.Values[i, j] = originalGridData.Values[gdp.I, gdp.J];
                    }
                }
            }
        }

        /// <summary>
        /// Layer-by-layer version of the method above; the new grid must have at least as many
        /// layers as the original.
        /// </summary>
        public static void ApplyMappingAndValuesToNewGridData(GridData3D originalGridData, GridData3D newGridData)
        {
            for (int i = 0; i < newGridData.Grid.IUB; i++)
            {
                for (int j = 0; j < newGridData.Grid.JUB; j++)
                {
                    GridPoint gdp = originalGridData.Grid.GetGridPoint(newGridData.Grid.CenterPoint(i, j));
                    if (gdp != null)
                    {
                        for (int k = 0; k < originalGridData.KUB; k++)
                        {
                            newGridData.Mapping[i, j, k] = originalGridData.Mapping[gdp.I, gdp.J, k];
                            newGridData.Values[i, j, k] = originalGridData.Values[gdp.I, gdp.J, k];
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Bounds are inclusive, so clipilb 10 and clipiub 19 give 10 rows; the grid from ClipGrid
        /// must hold at least that many cells along each index.
        /// </summary>
        public static GridData ClipGridData(GridData originalGridData, int clipilb, int clipiub, int clipjlb, int clipjub)
        {
            Grid newGrid = originalGridData.Grid.ClipGrid(clipilb, clipiub, clipjlb, clipjub);
            GridData newGridData = new GridData(newGrid);

            var newiub = clipiub - clipilb + 1;
            var newjub = clipjub - clipjlb + 1;

            // Parallel over new rows; each task writes only its own row.
            Parallel.For(0, newiub, i =>
            {
                for (int j = 0; j < newjub; j++)
                {
                    newGridData.Values[i, j] = originalGridData.Values[clipilb + i, clipjlb + j];
                    newGridData.Mapping[i, j] = originalGridData.Mapping[clipilb + i, clipjlb + j];
                }
            });

            return newGridData;
        }

        /// <summary>
        /// Locates newGrid inside the original through GetGridBorderNesting and copies newGrid.IUB
        /// × newGrid.JUB cells from the lower corner offset; only the lower indices are used. If
        /// either corner falls outside the original, nothing is copied and the new GridData is
        /// returned as constructed.
        /// </summary>
        public static GridData ClipGridData(GridData originalGridData, Grid newGrid)
        {
            GridData newGridData = new GridData(newGrid);
            int? clipilb;
            int? clipjlb;
            int? clipiub;
            int? clipjub;
            GetGridBorderNesting(originalGridData.Grid, newGrid, out clipilb, out clipiub, out clipjlb, out clipjub);

            if (clipilb.HasValue && clipjlb.HasValue)
            {
                Parallel.For(0, newGrid.IUB, i =>
                {
                    for (int j = 0; j < newGrid.JUB; j++)
                    {
                        newGridData.Values[i, j] = originalGridData.Values[(int)clipilb + i, (int)clipjlb + j];
                        newGridData.Mapping[i, j] = originalGridData.Mapping[(int)clipilb + i, (int)clipjlb + j];
                    }
                });
            }

            return newGridData;
        }

        /// <summary>
        /// Finds the father cells containing the son's first corner, ConnectionX/Y[0, 0], and its
        /// far corner, indexed [IUB, JUB] one past the last cell; all four outputs are null when
        /// either corner lies outside the father grid.
        /// </summary>
        private static void GetGridBorderNesting(Grid fatherGrid, Grid sonGrid, out int? fatherilb, out int? fatheriub, out int? fatherjlb, out int? fatherjub)
        {
            var sonorigin = fatherGrid.GetGridPoint(new Coordinate(sonGrid.ConnectionX[0, 0], sonGrid.ConnectionY[0, 0]));
            var sonend = fatherGrid.GetGridPoint(new Coordinate(sonGrid.ConnectionX[sonGrid.IUB, sonGrid.JUB], sonGrid.ConnectionY[sonGrid.IUB, sonGrid.JUB]));

            if ((sonorigin != null) && (sonend != null))
            {
                fatherilb = sonorigin.I;
                fatherjlb = sonorigin.J;
                fatheriub = sonend.I;
                fatherjub = sonend.J;
            }
            else
            {
                fatherilb = null;
                fatherjlb = null;
                fatheriub = null;
                fatherjub = null;
            }
        }

        /// <summary>
        /// Vector counterpart of ClipGridData with inclusive bounds: both components and the
        /// mapping are copied from the same offset.
        /// </summary>
        public static GridVectorField ClipGridVector(GridVectorField originalGridVector, int clipilb, int clipiub, int clipjlb, int clipjub)
        {
            Grid newGrid = originalGridVector.Grid.ClipGrid(clipilb, clipiub, clipjlb, clipjub);
            GridVectorField newGridVector = new GridVectorField(newGrid);

            var newiub = clipiub - clipilb + 1;
            var newjub = clipjub - clipjlb + 1;

            Parallel.For(0, newiub, i =>
            {
                for (int j = 0; j < newjub; j++)
                {
                    newGridVector.X[i, j] = originalGridVector.X[clipilb + i, clipjlb + j];
                    newGridVector.Y[i, j] = originalGridVector.Y[clipilb + i, clipjlb + j];
                    newGridVector.Mapping[i, j] = originalGridVector.Mapping[clipilb + i, clipjlb + j];
                }
            });

            return newGridVector;
        }

        /// <summary>
        /// The X and Y components are copied into two scalar grids sharing the field's mapping,
        /// clipped the same way as ClipGridData(GridData, Grid), and combined into a new field.
        /// </summary>
        public static GridVectorField ClipGridVector(GridVectorField originalVector, Grid newGrid)
        {
            GridData originalVectorX = new GridData(originalVector.Grid);
            GridData originalVectorY = new GridData(originalVector.Grid);
            Parallel.For(0, originalVectorX.Grid.IUB, i =>
            {
                for (int j = 0; j < originalVectorX.Grid.JUB; j++)
                {
                    originalVectorX.Values[i, j] = originalVector.X[i, j];
                    originalVectorY.Values[i, j] = originalVector.Y[i, j];
                    originalVectorX.Mapping[i, j] = originalVector.Mapping[i, j];
                    originalVectorY.Mapping[i, j] = originalVector.Mapping[i, j];
                }
            });

            GridData newVectorX = new GridData(newGrid);
            GridData newVectorY = new GridData(newGrid);

            int? clipilb;
            int? clipjlb;
            int? clipiub;
            int? clipjub;
            GetGridBorderNesting(originalVector.Grid, newGrid, out clipilb, out clipiub, out clipjlb, out clipjub);

            if (clipilb.HasValue && clipjlb.HasValue)
            {
                Parallel.For(0, newVectorX.Grid.IUB, i =>
                {
                    for (int j = 0; j < newVectorX.Grid.JUB; j++)
                    {
                        newVectorX.Values[i, j] = originalVectorX.Values[(int)clipilb + i, (int)clipjlb + j];
                        newVectorY.Values[i, j] = originalVectorY.Values[(int)clipilb + i, (int)clipjlb + j];
                        newVectorX.Mapping[i, j] = originalVectorX.Mapping[(int)clipilb + i, (int)clipjlb + j];
                        newVectorY.Mapping[i, j] = originalVectorY.Mapping[(int)clipilb + i, (int)clipjlb + j];
                    }
                });
            }

            return new GridVectorField(newGrid, newVectorX, newVectorY);
        }

        public static void ReInterpolateUndefinedGridPoints(GridData gridData, string outputFileName)
        {
            // One triangulation is built from the mapped cell centres with their values before
            // filling, so newly filled cells do not feed one another.
            IList<Coordinate> gridDataPoints = gridData.MappedGridDataPoints.Select(x => new Coordinate(x.CenterPoint.X, x.CenterPoint.Y, x.Value)).ToList();
            var triangulationClass = new Triangulator(gridDataPoints, double.NaN);
            foreach (var undefinedPoint in gridData.UndefinedGridDataPoints)
            {
                // Every undefined cell becomes mapped, whatever value the triangulation returns
                // for it.
                gridData.Mapping[undefinedPoint.I, undefinedPoint.J] = true;
                gridData.Values[undefinedPoint.I, undefinedPoint.J] = triangulationClass.InterpolatePoint(undefinedPoint.CenterPoint.Coordinate);
            }
            gridData.SaveAs(outputFileName);
        }

        public static void ReInterpolateUndefinedGridPoints(string fileName, string outputFileName)
        {
            // Loads the grid from fileName and delegates to the overload above.
            GridData gridData = new GridData(fileName);
            ReInterpolateUndefinedGridPoints(gridData, outputFileName);
        }

        public static void SmoothGridData(string fileName, string outputFileName, int filterRadius, double filterFactor, IList<IPolygon> polygons = null)
        {
            // Loads the grid from fileName and delegates to the overload below.
            GridData gridData = new GridData(fileName);
            SmoothGridData(gridData, outputFileName, filterRadius, filterFactor, polygons);
        }

        public static void SmoothGridData(GridData gridData, string outputFileName, int filterRadius, double filterFactor, IList<IPolygon> polygons = null)
        {
            // Neighbours are read from the untouched input and results written to a copy, so each
            // cell is smoothed from input values whatever the order; a cell inside two polygons is
            // computed twice with the same result.
            GridData newGridData = GridDataFactory.CopyGridData(gridData);
            if (polygons == null)
            {
                var pointsToRedefine = newGridData.MappedGridDataPoints;
                reinterpolatePoints(gridData, filterRadius, filterFactor, pointsToRedefine, newGridData);
            }
            else {
                foreach (var polygon in polygons)
                {
                    var pointsToRedefine = newGridData.MappedGridDataPoints.Where(x => polygon.Contains(x.CenterPoint)).ToList();
                    reinterpolatePoints(gridData, filterRadius, filterFactor, pointsToRedefine, newGridData);
                }
            }

            newGridData.SaveAs(outputFileName);
        }

        /// <summary>
        /// Box filter over the (2 × filterRadius + 1)² window of in-grid mapped cells, centre
        /// included, blended with the cell's own value: filterRadius 1, filterFactor 0.5, value 10
        /// and window mean 8 give 9. filterFactor 1 leaves cells unchanged and 0 uses the plain
        /// mean.
        /// </summary>
        private static void reinterpolatePoints(GridData gridData, int filterRadius, double filterFactor, IList<GridDataPoint> pointsToRedefine, GridData newGridData)
        {
            foreach (var point in pointsToRedefine)
            {
                double accSum = 0.0;
                double accNumberOfPoints = 0;
                for (int act_i = point.I - filterRadius; act_i <= point.I + filterRadius; act_i++)
                {
                    for (int act_j = point.J - filterRadius; act_j <= point.J + filterRadius; act_j++)
                    {
                        if (act_i >= 0 && act_i < gridData.Grid.IUB && act_j >= 0 && act_j < gridData.Grid.JUB)
                            if (gridData.Mapping[act_i, act_j])
                            {
                                accNumberOfPoints++;
                                accSum += gridData.Values[act_i, act_j];
                            }
                    }
                }

                newGridData.Values[point.I, point.J] = filterFactor * gridData.Values[point.I, point.J] + (1 - filterFactor) * (accSum / accNumberOfPoints);
            }
        }

        /// <summary>
        /// Samples only the midpoint of each segment and keeps its cell once, so a long segment
        /// crossing several cells adds just one; midpoints off the grid are skipped. Segment
        /// (0,0)–(10,0) is sampled at (5,0). Duplicate detection relies on GridPoint equality.
        /// </summary>
        public static IList<GridPoint> GetGridDataPointsAlongLine(IGeometry line, GridData dtm)
        {
            IList<GridPoint> gridPointsAlongLine = new List<GridPoint>();
            for (int i = 1; i < line.Coordinates.Count(); i++)
            {
                Coordinate c = new Coordinate((line.Coordinates[i - 1].X + line.Coordinates[i].X) / 2, (line.Coordinates[i - 1].Y + line.Coordinates[i].Y) / 2);
                var gridPoint = dtm.Grid.GetGridPoint(c);
                if (gridPoint != null)
                    if (!gridPointsAlongLine.Contains(gridPoint))
                        gridPointsAlongLine.Add(gridPoint);
            }
            return gridPointsAlongLine;
        }

        /// <summary>
        /// Each line keeps its name; members are cast with as, so a geometry that is not an
        /// ILineString arrives as null.
        /// </summary>
        public static NamedGeometryCollection AdjustLinesToCenterGridPoints(NamedGeometryCollection inputLines, Grid grid)
        {
            NamedGeometryCollection adjustedLines = new NamedGeometryCollection();
            ILineString line;
            foreach (var namedLine in inputLines.NamedGeometries)
            {
                line = AdjustLineToCenterGridPoints(namedLine.Geometry as ILineString, grid);
                adjustedLines.AddNamedGeometry(new NamedGeometry(namedLine.Name, line));
            }
            return adjustedLines;
        }

        /// <summary>
        /// Only members of the concrete LineString type are taken; any other member is dropped.
        /// </summary>
        public static IMultiLineString AdjustLinesToCenterGridPoints(IMultiLineString inputLines, Grid grid)
        {
            IList<ILineString> adjustedLines = new List<ILineString>();
            ILineString line;
            foreach (var lineString in inputLines.Geometries.Where(x => x is LineString))
            {
                line = AdjustLineToCenterGridPoints(lineString as ILineString, grid);
                adjustedLines.Add(line);
            }
            return new MultiLineString(adjustedLines.ToArray());
        }

        /// <summary>
        /// Turns a line into a chain of cell centres: it lists every cell the clipped line crosses,
        /// then walks from the cell of the first vertex to the cell of the last, each step to a
        /// neighbouring listed cell, backing up when stuck.
        /// </summary>
        public static ILineString AdjustLineToCenterGridPoints(ILineString inputLine, Grid grid)
        {
            //find matching cell
            ILineString adjustedLine;
            // The line is clipped to the grid outline; as yields null if the clip is not a single
            // LineString.
            ILineString lineString = inputLine.Intersection(grid.BoundaryPolygon) as ILineString;
            IList<GridPoint> gridPointAlongLine = new List<GridPoint>();
            for (int i = 0; i < grid.IUB; i++)
            {
                for (int j = 0; j < grid.JUB; j++)
                {
                    // Each crossed cell is stored as the GridPoint found from its own centre, the
                    // same form GetGridPoint gives the end cells below.
                    if (grid.GetPolygon(i, j).Intersects(lineString))
                        gridPointAlongLine.Add(grid.GetGridPoint(grid.GetCenter(i, j)));
                }
            }

            IList<GridPoint> newGridPoint = new List<GridPoint>();
            GridPoint lastPoint = grid.GetGridPoint(lineString.Coordinates.First());
            GridPoint destinationPoint = grid.GetGridPoint(lineString.Coordinates[lineString.Coordinates.Count() - 1]);
            GridPoint currentGridPoint = lastPoint;

            newGridPoint.Add(currentGridPoint);
            gridPointAlongLine.Remove(currentGridPoint);
            while (!currentGridPoint.Equals(destinationPoint))
            {
                // Candidates are listed cells in the 3×3 block around the current cell.
                var lookupCandidates = gridPointAlongLine.Where(x => x.I >= currentGridPoint.I - 1 && x.I <= currentGridPoint.I + 1
                    && x.J >= currentGridPoint.J - 1 && x.J <= currentGridPoint.J + 1).ToList();
                if (lookupCandidates.Count > 0)
                {
                    lastPoint = currentGridPoint;
                    // OrderBy(...).Last() picks the candidate holding the longest piece of the
                    // line.
                    currentGridPoint = lookupCandidates.OrderBy(
                        x => grid.GetPolygon(x.I, x.J).Intersection(lineString).Length
                        ).Last();
                    newGridPoint.Add(currentGridPoint);
                    // Listed cells crossed by the straight segment between the two centres, the
                    // chosen cell included, are removed from the pool so the walk does not return
                    // to them.
                    var segment = new LineString(new Coordinate[] { lastPoint.CenterPoint.Coordinate,currentGridPoint.CenterPoint.Coordinate });
                    var intermediatePoints = lookupCandidates.Where(x => x.Polygon.Intersects(segment));
                    foreach (var intermediatePoint in intermediatePoints)
                        gridPointAlongLine.Remove(intermediatePoint);
                    }
                else
                {
                    //remove last point since wasn't possible to match with close line neighbor.
                    gridPointAlongLine.Remove(currentGridPoint);
                    // With no candidate the current cell leaves both the pool and the path, and
                    // the walk resumes from the previous path cell to try another neighbour.
                    newGridPoint.Remove(currentGridPoint);
                    currentGridPoint = newGridPoint.Last();
                }
            }

            // The end cell's centre is appended as the final vertex after the walk.
            newGridPoint.Add(destinationPoint);
            adjustedLine = new LineString(newGridPoint.Select(x => x.CenterPoint.Coordinate).ToArray());

            return adjustedLine;
        }

        /// <summary>
        /// Holds a pair of depression IDs, set once in the constructor; it has no behaviour beyond
        /// storing them.
        /// </summary>
        private class DepressionLink
        {
            public int DepID1 { get; set; }
            public int DepID2 { get; set; }

            public DepressionLink(int d1, int d2)
            {
                DepID1 = d1;
                DepID2 = d2;
            }
        }
    }
}

/*
 * Keeps the list of discharges of a model run and reads or writes them as <begindischarge> blocks
 * in a keyword file through EnterData. Each discharge has a location, a flow source and optional
 * property blocks. A location takes one of three forms, tried in the same order when reading and
 * writing: grid cell indices, coordinates, or a node id. Nested <<beginproperty>> blocks inside
 * each discharge become DischargeProperty entries. Both file methods catch any exception and
 * return its message, so an empty string means success and an undefined location stops the whole
 * read or write at that discharge.
 */
namespace CalviNor.Models.MohidWater.NumericalModel.Modules
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using CalviNor.Utils;

    public class ModuleDischarges
    {
        #region Properties

        private IList<Discharge> discharges;
        public IList<Discharge> Discharges { get => discharges; set => discharges = value; }
        #endregion
        /// <summary>
        /// Always starts the list with one new Discharge; ReadFromFile appends after it, so a list
        /// read from a file still begins with that entry.
        /// </summary>
        public ModuleDischarges(bool IsMOHIDWater)
        {
            Discharges = new List<Discharge>();

            var discharge = new Discharge();

            Discharges.Add(discharge);
        }
        public string ReadFromFile(string fileName)
        {
            string ret = "";
            try
            {
                using (EnterData data = new EnterData(fileName, FileAccess.Read, true))
                {
                    // Each pass turns the current block into one Discharge. The buffers are
                    // declared per block but reused across keys, and every field is set only when
                    // GetData returns true.
                    while (data.ExtractBlock("<begindischarge>", "<enddischarge>"))
                    {
                        var item = new Discharge();

                        bool bi = false;
                        string si = "";
                        int ii = 0;
                        double di = 0;
                       
                        if (data.GetData("NAME", ref si))
                        {
                            item.Name = si;
                        }
                        if (data.GetData("DESCRIPTION", ref si))
                        {
                            item.Description = si;
                        }
                        // Location lookup order is I_CELL, then COORD_X, then NODE_ID. J_CELL is
                        // read only with I_CELL, and K_CELL is read with either cell indices or
                        // coordinates; a node id takes no layer.
                        bi = data.GetData("I_CELL", ref ii);
                        if (bi)
                        {
                            item.Icell = ii;
                            if (data.GetData("J_CELL", ref ii))
                                item.Jcell = ii;
                            if (data.GetData("K_CELL", ref ii))
                                item.Kcell = ii;
                        }
                        else
                        {
                            // Coordinates are read into a double buffer, so fractional COORD_X or
                            // COORD_Y values are kept as written.
                            bi =data.GetData("COORD_X", ref di);
                            if (bi)
                            {
                                item.CoordX = di;
                                if (data.GetData("COORD_Y", ref di))
                                    item.CoordY = di;
                                if (data.GetData("K_CELL", ref ii))
                                    item.Kcell = ii;
                            }
                            else
                            {
                                bi = data.GetData("NODE_ID", ref ii);
                                if (bi)
                                {
                                    item.NodeId = ii;
                                }
                                else
                                {
                                    // Thrown when none of the three location keys is present; once
                                    // caught below, it ends the read, and the discharges already
                                    // appended remain.
                                    throw new InvalidDataException("The discharge location was not defined in input file.");
                                }
                            }
                        }
                        // The flow keys are optional and independent of the location form chosen
                        // above.
                        if (data.GetData("DEFAULT_FLOW_VALUE", ref di))
                        {
                            item.DefaultFlowValue = di;
                        }
                        if (data.GetData("DATA_BASE_FILE", ref si))
                        {
                            item.DataBaseFile = si;
                        }
                        if (data.GetData("FLOW_COLUMN", ref ii))
                        {
                            item.FlowColumn = ii;
                        }
                        // Double-bracket blocks are read after the discharge keys. Each becomes a
                        // DischargeProperty appended to this discharge, and missing keys leave
                        // that property's defaults.
                        while (data.ExtractBlock("<<beginproperty>>", "<<endproperty>>"))
                        {
                            var discProps = new DischargeProperty();
                            if (data.GetData("NAME", ref si))
                            {
                                discProps.Name = si;
                            }
                            if (data.GetData("UNITS", ref si))
                            {
                                discProps.Units = si;
                            }
                            if (data.GetData("DESCRIPTION", ref si))
                            {
                                discProps.Description = si;
                            }
                            if (data.GetData("TIME_SERIE_COLUMN", ref ii))
                            {
                                discProps.TimeSerieColumn = ii;
                            }
                            if (data.GetData("FILENAME", ref si))
                            {
                                discProps.FileName = si;
                            }
                            if (data.GetData("DEFAULTVALUE", ref di))
                            {
                                discProps.DefaultValue = di;
                            }

							item.DischargeProperties.Add(discProps);
                        }

                        this.Discharges.Add(item);
                    }
                }
            }
            catch (Exception ex)
            {
                ret = ex.Message;
            }

            return ret;
        }
        /// <summary>
        /// Writes one block per discharge, picking the location form by value tests on the fields
        /// rather than by which keys were read.
        /// </summary>
        public string WriteToFile(string fileName)
        {
            string ret = "";
            try
            {
                using (EnterData data = new EnterData(fileName, FileAccess.Write, true))
                {
                    foreach (var item in Discharges)
                    {
                        data.WriteLine("");
                        data.WriteLine("<begindischarge>");

                        data.SetData("NAME", item.Name);
                        data.SetData("DESCRIPTION", item.Description);
                        // Icell above 0 selects cell indices; otherwise CoordX above -999 selects
                        // coordinates; otherwise NodeId above -99 selects a node. For example,
                        // Icell 0, CoordX -999 and NodeId 5 write NODE_ID 5, since -999 is not
                        // above -999.
                        if (item.Icell > 0)
                        {
                            data.SetData("I_CELL", item.Icell);
                            data.SetData("J_CELL", item.Jcell);
                            data.SetData("K_CELL", item.Kcell);
                        }
                        else
                        {
                            if (item.CoordX > -999 )
                            {
                                data.SetData("COORD_X", item.CoordX);
                                data.SetData("COORD_Y", item.CoordY);                           
                                data.SetData("K_CELL", item.Kcell);
                            }
                            else
                            {
                                if (item.NodeId > -99)
                                {
                                    data.SetData("NODE_ID", item.NodeId);
                                }
                                else
                                {
                                    // None of the three tests passed; the message is returned and
                                    // no later discharge is written.
                                    throw new InvalidDataException("The discharge location was not defined.");
                                }
                            }
                        }
                        data.SetData("DEFAULT_FLOW_VALUE", item.DefaultFlowValue);
                        // FLOW_COLUMN is written only together with DATA_BASE_FILE, while
                        // DEFAULT_FLOW_VALUE is always written.
                        if (item.DataBaseFile != String.Empty)
                        {
                            data.SetData("DATA_BASE_FILE", item.DataBaseFile);
                            data.SetData("FLOW_COLUMN", item.FlowColumn);
                        }
                        if (item.DischargeProperties.Count > 0)
                        {
                            foreach (var dsci in item.DischargeProperties)
                            {
                                data.WriteLine("");
                                data.WriteLine("<<beginproperty>>");
                                data.SetData("NAME", dsci.Name);
                                data.SetData("UNITS", dsci.Units);
                                data.SetData("DESCRIPTION", dsci.Description);
                                // A property gets either a column source or a default value in the
                                // file, never both. TimeSerieColumn above 0 writes the column,
                                // plus FILENAME when one is set; otherwise DEFAULTVALUE is
                                // written. The reader accepts both keys in one block.
                                if (dsci.TimeSerieColumn > 0)
                                {
                                    if (dsci.FileName != String.Empty)
                                    {
                                        data.SetData("FILENAME", dsci.FileName);
                                    }
                                    data.SetData("TIME_SERIE_COLUMN", dsci.TimeSerieColumn);
                                }
                                else
                                {
                                    data.SetData("DEFAULTVALUE", dsci.DefaultValue);
                                }
                                data.WriteLine("<<endproperty>>");
                            }
                        }
                        data.WriteLine("<enddischarge>");
                        // Save is called once per discharge, after its closing tag.
                        data.Save();
                    }
                }
            }
            catch (Exception ex)
            {
                ret = ex.Message;
            }

            return ret;
        }
    }
}

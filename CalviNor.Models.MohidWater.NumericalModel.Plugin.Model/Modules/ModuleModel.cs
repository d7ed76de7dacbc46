/*
 * Holds the run-wide settings of the model module (start and end time, time-step controls, GMT
 * reference and four model switches) and moves them to and from a keyword configuration file
 * through EnterData. The constructor sets defaults. ReadFromFile overwrites only the properties
 * whose keyword the file supplies. WriteToFile always writes the time and step settings, but
 * writes the switches only when they differ from those defaults. Both methods return an empty
 * string on success and the caught exception's message on failure.
 */
using System;
using System.Collections.Generic;
using System.IO;
using CalviNor.Utils;

namespace CalviNor.Models.MohidWater.NumericalModel.Modules
{
    public class ModuleModel
    {
        public DateTime Start { get; set; }
        public DateTime End { get; set; }
        public Boolean VariableDt { get; set; }
        public double Dt { get; set; }
        public double MaxDt { get; set; }
        public int GmtReference { get; set; }
        public double DtPredicitionInterval { get; set; }
        public Boolean Lagrangian { get; set; }
        public Boolean Waves { get; set; }
        public Boolean Backtracking { get; set; }
        public Boolean StopOnBathymetryChanged { get; set; }

        /// <summary>
        /// These defaults matter after construction too: WriteToFile omits switches that still hold
        /// them, and ReadFromFile leaves a property alone when its keyword is absent. So a file
        /// without WAVES reads back as Waves = false only into a fresh instance.
        /// </summary>
        public ModuleModel()
        {
            Start = new DateTime();
            End = new DateTime();
            VariableDt = false;
            Dt = 15;
            MaxDt = 60;
            GmtReference = 0;
            DtPredicitionInterval = 60;
            Lagrangian = false;
            Backtracking = false;
            Waves = false;
            StopOnBathymetryChanged = true;
        }

        public string ReadFromFile(string fileName)
        {
            var result = "";

            try
            {
                using (var configurationFile = new EnterData(fileName, FileAccess.Read, true))
                {
                    DateTime dtValue; 
                    dtValue = new DateTime();
                    var boolValue = false;
                    var stringValue = "";
                    var intValue = 0;
                    var doubleValue = 0.0;
                    IList<double> listValues = new List<double>();

                    // A value is applied only when GetData returns true, so an absent keyword
                    // keeps the property's current value. The shared holders can be reused across
                    // keywords because each is read only right after a true return.
                    if (configurationFile.GetData("START", ref dtValue))
                        Start = dtValue;

                    if (configurationFile.GetData("END", ref dtValue))
                        End = dtValue;

                    if (configurationFile.GetData("VARIABLEDT", ref boolValue))
                        VariableDt = boolValue;

                    if (configurationFile.GetData("LAGRANGIAN", ref boolValue))
                        Lagrangian = boolValue;

                    if (configurationFile.GetData("WAVES", ref boolValue))
                        Waves = boolValue;

                    if (configurationFile.GetData("BACKTRACKING", ref boolValue))
                        Backtracking = boolValue;

                    if (configurationFile.GetData("STOP_ON_BATHYMETRY_CHANGE", ref boolValue))
                        StopOnBathymetryChanged = boolValue;

                    // GMTREFERENCE is read through the int overload, while WriteToFile passes it
                    // as a double.
                    if (configurationFile.GetData("GMTREFERENCE", ref intValue))
                        GmtReference = intValue;

                    if (configurationFile.GetData("DT", ref doubleValue))
                        Dt = doubleValue;

                    if (configurationFile.GetData("MAXDT", ref doubleValue))
                        MaxDt = doubleValue;

                    if (configurationFile.GetData("DT_PREDICTION_INTERVAL", ref doubleValue))
                        DtPredicitionInterval = doubleValue;
                }
            }               
	        catch (Exception ex)
	        {
                // Any exception ends the read at once. Properties assigned before the failure keep
                // their new values, and the message becomes the return value.
                result = ex.Message;
	        }           

            return result;
        }

        public string WriteToFile(string fileName)
        {
            var result = "";

            try
            {
                using (var configurationFile = new EnterData(fileName, FileAccess.Write, true))
                {
                    // The first seven keywords are written unconditionally, so they are present in
                    // every file this method produces.
                    configurationFile.SetData("START", Start);
                    configurationFile.SetData("END", End);
                    configurationFile.SetData("VARIABLEDT", VariableDt);
                    configurationFile.SetData("DT", Dt);
                    configurationFile.SetData("MAXDT", MaxDt);
                    configurationFile.SetData("GMTREFERENCE", (double)GmtReference);
                    configurationFile.SetData("DT_PREDICTION_INTERVAL", DtPredicitionInterval);
                    // Each switch is written only when it differs from its constructor default,
                    // which is false for the first three and true for STOP_ON_BATHYMETRY_CHANGE.
                    // Example: Waves = true with StopOnBathymetryChanged = true writes WAVES and
                    // nothing for the bathymetry switch.
                    if (Lagrangian)
                        configurationFile.SetData("LAGRANGIAN", Lagrangian);
                    if (Waves)
                        configurationFile.SetData("WAVES", Waves);
                    if (Backtracking)
                        configurationFile.SetData("BACKTRACKING", Backtracking);                    
                    if (!StopOnBathymetryChanged)
                        configurationFile.SetData("STOP_ON_BATHYMETRY_CHANGE", StopOnBathymetryChanged);
                    // Save is called once, after every keyword has been set.
                    configurationFile.Save();
                }
            }
            catch (Exception ex)
            {
                result = ex.Message;
            }
            return result;
        }
    }
}

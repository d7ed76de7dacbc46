/*
 * Keeps turbulence settings in public properties and moves them to and from a keyed configuration
 * file through EnterData. ReadFromFile changes only the properties whose key is found, so
 * constructor defaults or values from an earlier read remain for missing keys. WriteToFile always
 * writes the viscosities, CONTINUOUS and OUTPUT_TIME, adds the model-name group only when ModTurb
 * is non-empty and the horizontal mixing length only when positive, then saves once. Both methods
 * report failure by returning the exception message instead of throwing.
 */
using System;
using System.Collections.Generic;
using System.IO;
using CalviNor.Utils;
using CalviNor.Models;

namespace CalviNor.Models.MohidWater.NumericalModel.Modules
{
    /// <summary>
    /// Turbulence settings: viscosities, the turbulence model name, mixed-layer options and output
    /// times.
    /// </summary>
    public class ModuleTurbulence
    {
        public Double ViscosityH { get; set; }
        public Double ViscosityV { get; set; }
        public String ModTurb { get; set; }
        public Boolean Mld { get; set; }
        public Boolean MldBottom { get; set; }
        public Double TkeMld { get; set; }
        public Double RichMld { get; set; }
        public Double ConstMixingLengthHorizontal { get; set; }
        public Boolean Continuous { get; set; }
        public IList<double> OutputTime { get; set; }

        /// <summary>
        /// Without setDefaultTurbulence only ModTurb, Continuous, OutputTime and the horizontal
        /// mixing length are set; the rest stay at zero or false.
        /// </summary>
        public ModuleTurbulence(Boolean setDefaultTurbulence = false)
        {
            ModTurb = "";
            Continuous = false;
            // Default output times are 0 and 3600.
            OutputTime = new List<double>() { 0, 3600 };
            // -1 leaves the horizontal mixing length out of the written file.
            ConstMixingLengthHorizontal = -1;

            // For example, new ModuleTurbulence(true) makes WriteToFile emit MODTURB
            // "turbulence_equation" with MLD and MLD_BOTTOM true, TKE_MLD 0.00001 and RICH_MLD
            // 0.5.
            if (setDefaultTurbulence)
            {
                ViscosityH = 20;
                ViscosityV = 0;
                ModTurb = "turbulence_equation";
                Mld = true;
                MldBottom = true;
                TkeMld = 0.00001;
                RichMld = 0.5;
            }
        }

        /// <summary>
        /// Returns an empty string on success, otherwise the exception message. Keys are applied
        /// one by one, so an exception part way through leaves the properties read before it
        /// already changed.
        /// </summary>
        public string ReadFromFile(string fileName)
        {
            var result = "";

            try
            {
                using (var configurationFile = new EnterData(fileName, FileAccess.Read, true))
                {
                    var boolValue = false;
                    var stringValue = "";
                    var intValue = 0;
                    var doubleValue = 0.0;
                    IList<double> listValues = new List<double>();

                    // A file without MODTURB leaves ModTurb at its current value; if that is
                    // empty, a later WriteToFile drops the MLD, MLD_BOTTOM, TKE_MLD and RICH_MLD
                    // values read below.
                    if (configurationFile.GetData("MODTURB", ref stringValue))
                        ModTurb = stringValue;

                    // boolValue and doubleValue are reused across keys, but each property takes
                    // the value only when its own key is found, so a value left from an earlier
                    // key is not applied.
                    if (configurationFile.GetData("MLD", ref boolValue))
                        Mld = boolValue;

                    if (configurationFile.GetData("MLD_BOTTOM", ref boolValue))
                        MldBottom = boolValue;

                    if (configurationFile.GetData("CONTINUOUS", ref boolValue))
                        Continuous = boolValue;

                    if (configurationFile.GetData("VISCOSITY_H", ref doubleValue))
                        ViscosityH = doubleValue;

                    if (configurationFile.GetData("VISCOSITY_V", ref doubleValue))
                        ViscosityV = doubleValue;

                    if (configurationFile.GetData("TKE_MLD", ref doubleValue))
                        TkeMld = doubleValue;

                    if (configurationFile.GetData("RICH_MLD", ref doubleValue))
                        RichMld = doubleValue;

                    if (configurationFile.GetData("CONST_MIXING_LENGTH_HORIZONTAL", ref doubleValue))
                        ConstMixingLengthHorizontal = doubleValue;

                    // OutputTime takes the list handed back through the ref argument, replacing
                    // the default list rather than adding to it.
                    if (configurationFile.GetData("OUTPUT_TIME", ref listValues))
                        OutputTime = listValues;
                }
            }
            catch (Exception ex)
            {
                result = ex.Message;
            }

            return result;
        }

        /// <summary>
        /// Returns an empty string on success, otherwise the exception message.
        /// </summary>
        public string WriteToFile(string fileName)
        {
            var result = "";

            try
            {
                using (var configurationFile = new EnterData(fileName, FileAccess.Write, true))
                {
                    // The viscosities are written whatever their value, so zero appears in the
                    // file instead of being left out.
                    configurationFile.SetData("VISCOSITY_H", ViscosityH);
                    configurationFile.SetData("VISCOSITY_V", ViscosityV);
                    // The mixed-layer keys are written only together with a turbulence model name;
                    // an empty ModTurb leaves the whole group out.
                    if (ModTurb != "")
                    {
                        configurationFile.SetData("MODTURB", ModTurb);
                        configurationFile.SetData("MLD", Mld);
                        configurationFile.SetData("MLD_BOTTOM", MldBottom);
                        configurationFile.SetData("TKE_MLD", TkeMld);
                        configurationFile.SetData("RICH_MLD", RichMld);
                    }
                    // Written only when positive, so the -1 default is omitted.
                    if (ConstMixingLengthHorizontal > 0)
                        configurationFile.SetData("CONST_MIXING_LENGTH_HORIZONTAL", ConstMixingLengthHorizontal);
                    configurationFile.SetData("CONTINUOUS", Continuous);
                    configurationFile.SetData("OUTPUT_TIME", OutputTime);
                    // Save is called once, after every key; an exception before this line skips
                    // it.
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

/*
 * Reads and writes the settling-properties file through EnterData. ReadFromFile clears the
 * in-memory list and rebuilds it, one FreeVerticalMovementProperty per property block. WriteToFile
 * walks the same list and writes one block per entry. The list is the only state the two methods
 * share, so a write after a read reproduces the file's blocks, minus any optional coefficients
 * that are not above zero.
 */
namespace CalviNor.Models.MohidWater.NumericalModel.Modules
{
    using System;
    using System.Collections.Generic;
    using CalviNor.Utils;

    /// <summary>
    /// Holds the settling properties, one per &lt;beginproperty&gt; block.
    /// </summary>
    public class ModuleFreeVerticalMovement
    {

        #region Properties

        /// <summary>
        /// Both ReadFromFile and WriteToFile use this list directly. If it is set to null, either
        /// method throws inside its try and returns the exception message.
        /// </summary>
        private IList<FreeVerticalMovementProperty> freeVerticalMovementProperties;
        public IList<FreeVerticalMovementProperty> FreeVerticalMovementProperties { get => freeVerticalMovementProperties; set => freeVerticalMovementProperties = value; }
        #endregion


        /// <summary>
        /// Seeds a single "cohesive sediment" property; ReadFromFile replaces it with the file's
        /// properties.
        /// </summary>
        public ModuleFreeVerticalMovement()
        {
            FreeVerticalMovementProperties = new List<FreeVerticalMovementProperty>();

            // The loop gives each seeded name to both Name and Description. Here that yields
            // exactly one property.
            var propNames = new List<string>() { "cohesive sediment" };

            foreach (var propName in propNames)
            {
                var prop = new FreeVerticalMovementProperty();
                prop.Name = propName;
                prop.Description = propName;
                FreeVerticalMovementProperties.Add(prop);
            }
        }
               
        /// <summary>
        /// Returns an empty string on success or the exception message; properties read before an
        /// error stay in the list.
        /// </summary>
        public string ReadFromFile(string fileName)
        {
            string ret = "";

            try
            {
                using (EnterData data = new EnterData(fileName, System.IO.FileAccess.Read, true))
                {
                    // The clear runs only after EnterData has opened the file. If opening fails,
                    // the seeded or previously read properties stay untouched.
                    FreeVerticalMovementProperties.Clear();
                    // These buffers are reused across every block. A value is copied only when
                    // GetData returns true, so a key missing from one block never inherits the
                    // previous block's value.
                    bool bi = false;
                    string si = "";
                    int ii = 0;
                    double di = 0;

                    // Each call moves reading to the next property block, and the loop stops when
                    // none is left. A file with no blocks leaves the list empty rather than
                    // restoring the seeded default.
                    while (data.ExtractBlock("<beginproperty>", "<endproperty>"))
                    {
                        var prop = new FreeVerticalMovementProperty();

                        if (data.GetData("NAME", ref si))
                            prop.Name = si;

                        if (data.GetData("UNITS", ref si))
                            prop.Units = si;

                        if (data.GetData("DESCRIPTION", ref si))
                            prop.Description = si;

                        // Any key absent from a block keeps the value that a new
                        // FreeVerticalMovementProperty starts with.
                        if (data.GetData("WS_TYPE", ref ii))
                            prop.WSType = ii;

                        if (data.GetData("WS_VALUE", ref di))
                            prop.WSValue = di;

                        if (data.GetData("FREEVERT_IMPEXP_ADV", ref bi))
                            prop.FreeVertImpExpAdv = bi;
                       
                        if (data.GetData("SALTINT", ref bi))
                            prop.SaltInt = bi;

                        if (data.GetData("SALTINTVALUE", ref di))
                            prop.SaltIntValue = di;

                        if (data.GetData("KL", ref di))
                            prop.KL = di;

                        if (data.GetData("KL1", ref di))
                            prop.KL1 = di;

                        if (data.GetData("ML", ref di))
                            prop.ML = di;

                        if (data.GetData("M", ref di))
                            prop.M = di;

                        FreeVerticalMovementProperties.Add(prop);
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
        /// Returns an empty string on success or the exception message. Save is called after each
        /// block, so a failure partway through leaves the earlier blocks already saved.
        /// </summary>
        public string WriteToFile(string fileName)
        {
            string ret = "";

            try
            {
                using (EnterData data = new EnterData(fileName, System.IO.FileAccess.Write, true))
                {

                    foreach (var item in FreeVerticalMovementProperties)
                    {
                        data.WriteLine("");
                        data.WriteLine("<beginproperty>");

                        // These seven keys are always written, even when empty, zero or false.
                        data.SetData("NAME", item.Name);
                        data.SetData("UNITS", item.Units);
                        data.SetData("DESCRIPTION", item.Description);
                        data.SetData("WS_TYPE", item.WSType);
                        data.SetData("WS_VALUE", item.WSValue);
                        data.SetData("FREEVERT_IMPEXP_ADV", item.FreeVertImpExpAdv);
                        // SALTINT is written even when true while SALTINTVALUE is 0. Such a block
                        // carries the flag without a value, and reading it back leaves
                        // SaltIntValue at its default.
                        data.SetData("SALTINT", item.SaltInt);

                        // These optional coefficients are written only when above zero, so a zero
                        // or negative value is dropped and read back as the property's default.
                        if (item.SaltIntValue > 0)
                            data.SetData("SALTINTVALUE", item.SaltIntValue);
                               
                        if (item.KL > 0)
                            data.SetData("KL", item.KL);

                        if (item.KL1 > 0)
                            data.SetData("KL1", item.KL1);

                        if (item.ML > 0)
                            data.SetData("ML", item.ML);

                        if (item.M > 0)
                            data.SetData("M", item.M);

                               
                        data.WriteLine("<endproperty>");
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

/*
 * Loads and saves a subsystem's energy tariff schedules and energy tariffs as a keyword text file
 * read and written through EnterData. Constructing ModuleSchedule reads the file named under the
 * SCHEDULE_DAT key into the subsystem's EnergyTariffSchedules and EnergyTariffs lists. It then
 * links each power plant and pumping station to the tariff whose Name matches its
 * EnergyTariffName, so reading must finish before linking. The static writer and reader mirror
 * each other: schedule blocks first, then tariff blocks with nested price blocks, enums stored as
 * integers, and schedule end times shifted by one second between file and memory.
 */
using System;
using System.IO;
using System.Linq;

using CalviNor.Utils;
using CalviNor.HydraulicStructures.Domain;
using CalviNor.LogicalTests.Domain;

namespace CalviNor.HydraulicStructures.Business.Modules
{
    public class ModuleSchedule
    {
        /// <summary>
        /// Single throws InvalidOperationException when no tariff, or more than one, has the
        /// plant's or station's tariff name. Tariffs read here are appended to any already in the
        /// list, so a name loaded twice also makes the lookup throw.
        /// </summary>
        public ModuleSchedule(SubSystem subSystem, ModuleModel model)
        {
            readKeywords(subSystem);
            foreach (var powerPlant in subSystem.PowerPlantsInSubSystem)
                powerPlant.EnergyTariff = subSystem.EnergyTariffs.Where(et => et.Name == powerPlant.EnergyTariffName).Single();
            foreach(var pumpingStation in subSystem.PumpingStationsInSubSystem)
                pumpingStation.EnergyTariff = subSystem.EnergyTariffs.Where(et => et.Name == pumpingStation.EnergyTariffName).Single();
            
        }

        private void readKeywords(SubSystem subSystem)
        {
            // read data file
            string scheduleDataFile = ModelUtils.ReadFileName("SCHEDULE_DAT",true);
            // Environment.Exit ends the whole process with code 0, so with no file name configured
            // the constructor never returns.
            if (string.IsNullOrEmpty(scheduleDataFile))
                Environment.Exit(0);
            try
            {

                ReadScheduleDataFile(subSystem, scheduleDataFile);
            }
            catch (ModelException)
            {
                // A ModelException is not propagated: the console waits for Enter and the process
                // then exits with code 0.
                Console.WriteLine("Press enter to exit");
                Console.ReadLine();
                Environment.Exit(0);
            }
            catch (Exception)
            {
                Console.WriteLine("Unhandled Exception");
                // A bare throw rethrows the same exception with its original stack trace after the
                // message is printed.
                throw;
            }
        }

        //Model Schedule
        public static void WriteScheduleDataFile(SubSystem subSystem, String dataFile)
        {
            // Everything goes through enterData, and Save is called as the last step while it is
            // still open, before the using block disposes it.
            using (EnterData enterData = new EnterData(dataFile, FileAccess.Write, false))
            {
                foreach (var scheduler in subSystem.EnergyTariffSchedules)
                {
                    enterData.WriteLine("<StartSchedule>");
                    // Enums are written as their integer values and cast straight back by the
                    // reader, so renumbering an enum's members changes the meaning of existing
                    // files.
                    enterData.WriteLine("DAY_LIGHT_PERIOD", (int)scheduler.DaylightSavingTimePeriod);
                    enterData.WriteLine("SCHEDULE_TYPE", (int)scheduler.EnergyTariffScheduleType);
                    enterData.WriteLine("DAY_OF_WEEK", (int)scheduler.DayOfWeek);
                    // TimeOfDay drops the date part, so the 1900-01-01 anchor added by the reader
                    // never reaches the file.
                    enterData.WriteLine("START_INSTANT", scheduler.TimeStart.TimeOfDay);
                    // The stored end is inclusive; the file holds the exclusive end, so the second
                    // the reader removes is added back (23:59:59 is written as 00:00:00).
                    enterData.WriteLine("END_INSTANT", scheduler.TimeEnd.AddSeconds(1).TimeOfDay);
                    enterData.WriteLine("<EndSchedule>");

                }

                foreach (var energyTariff in subSystem.EnergyTariffs)
                {
                    enterData.WriteLine("<BeginTariff>");
                    enterData.WriteLine("NAME",energyTariff.Name);
                    enterData.WriteLine("TYPE",(int)energyTariff.EnergyTariffType);
                    enterData.WriteLine("CONTRACTED_POWER", energyTariff.ContractedPower);
                    enterData.WriteLine("POWER_PEAK_HOURS", energyTariff.PowerPeakHours);
                    enterData.WriteLine("FIX_TERM", energyTariff.FixTerm);
                    enterData.WriteLine("REACTIVE_POWER_PROVIDED", energyTariff.ReactivePowerProvided);
                    enterData.WriteLine("REACTIVE_POWER_RECEIVED", energyTariff.ReactivePowerReceived);

                    // Prices are written inside their tariff's block, which is how the reader
                    // attaches each price to the tariff around it.
                    foreach (var price in energyTariff.EnergyTariffPrices)
                    {
                        enterData.WriteLine("<<BeginPrice>>");
                        enterData.WriteLine("DAYLIGHT_SAVING", (int)price.DayLightSavingPeriodType);
                        enterData.WriteLine("SCHEDULE_TYPE", (int)price.EnergyTariffScheduleType);
                        enterData.WriteLine("ACTIVE_POWER", price.ActivePower);
                        enterData.WriteLine("<<EndPrice>>");
                    }

                    enterData.WriteLine("<EndTariff>");
                }

                enterData.Save();
            }
        }

        //read Schedule Keywords
        public static void ReadScheduleDataFile(SubSystem subSystem, String dataFile)
        {
            using (EnterData enterData = new EnterData(dataFile, FileAccess.Read, false))
            {
                // Schedule blocks are extracted until ExtractBlock returns false, and a second
                // rewind is done before the tariff blocks are searched.
                enterData.RewindBuffer();
                while (enterData.ExtractBlock("<StartSchedule>", "<EndSchedule>"))
                {
                    EnergyTariffSchedule scheduleObj = new EnergyTariffSchedule();

                    int intData = int.MinValue;
                    // The value is used only when GetData returns true; otherwise the missing
                    // keyword is logged and the property keeps its default. A C# enum cast does no
                    // range check, so an integer with no matching member is stored as it is.
                    if (enterData.GetData("DAY_LIGHT_PERIOD", ref intData))                     
                        scheduleObj.DaylightSavingTimePeriod = (EnergyTariffSchedule.DaylightSavingTimePeriodTypes)intData;                    
                    else                    
                        ModelUtils.LogMissingKeyword("DAY_LIGHT_PERIOD", dataFile, ModelUtils.ErrorTypes.Error);
                    
                    intData = int.MinValue;
                    if (enterData.GetData("SCHEDULE_TYPE", ref intData))                    
                        scheduleObj.EnergyTariffScheduleType = (EnergyTariffSchedule.EnergyTariffScheduleTypes)intData;
                    else                   
                        ModelUtils.LogMissingKeyword("SCHEDULE_TYPE", dataFile, ModelUtils.ErrorTypes.Error);
                    
                    intData = int.MinValue;
                    if (enterData.GetData("DAY_OF_WEEK", ref intData))
                        scheduleObj.DayOfWeek = (DayOfWeekTypes)intData;
                    else
                        ModelUtils.LogMissingKeyword("DAY_OF_WEEK", dataFile, ModelUtils.ErrorTypes.Error);

                    TimeSpan tsData = TimeSpan.Zero;
                    // Start and end share the date 1900-01-01, so comparing them depends only on
                    // the time of day: 06:30:00 becomes 1900-01-01 06:30:00.
                    if (enterData.GetData("START_INSTANT", ref tsData))
                        scheduleObj.TimeStart = new DateTime(1900, 1, 1).Add(tsData);
                    else
                        ModelUtils.LogMissingKeyword("START_INSTANT", dataFile, ModelUtils.ErrorTypes.Error);

                    tsData = TimeSpan.Zero;
                    if (enterData.GetData("END_INSTANT", ref tsData))
                    {
                        scheduleObj.TimeEnd = new DateTime(1900, 1, 1).Add(tsData);

                        // A file value of 00:00:00 becomes 23:59:59 on the same date; subtracting
                        // a second would give 1899-12-31 23:59:59 instead. Any other value loses
                        // one second: 08:00:00 becomes 07:59:59. Only hours, minutes and seconds
                        // are tested, so 1.00:00:00 also maps to 23:59:59.
                        if (tsData.Hours == 0 && tsData.Minutes == 0 && tsData.Seconds == 0)
                            scheduleObj.TimeEnd = new DateTime(1900, 1, 1).Add(new TimeSpan(23, 59, 59));
                        else
                            scheduleObj.TimeEnd = scheduleObj.TimeEnd.AddSeconds(-1);
                    }
                    else
                        ModelUtils.LogMissingKeyword("END_INSTANT", dataFile, ModelUtils.ErrorTypes.Error);

                    // Each completed block is appended, even when keywords were missing and some
                    // fields kept their defaults.
                    subSystem.EnergyTariffSchedules.Add(scheduleObj);

                }

                enterData.RewindBuffer();
                while (enterData.ExtractBlock("<BeginTariff>", "<EndTariff>"))
                {
                    EnergyTariff energyTariff = new EnergyTariff();

                    string strData = "";
                    // A tariff without NAME keeps its default name, and no plant or station can
                    // then match it by name in the constructor's lookup.
                    if(enterData.GetData("NAME", ref strData))
                        energyTariff.Name = strData;
                    else
                        ModelUtils.LogMissingKeyword("NAME", dataFile, ModelUtils.ErrorTypes.Error);

                    int intData = 0;
                    if(enterData.GetData("TYPE", ref intData))
                        energyTariff.EnergyTariffType = (EnergyTariff.EnergyTariffTypes)intData;
                    else
                        ModelUtils.LogMissingKeyword("TYPE", dataFile, ModelUtils.ErrorTypes.Error);

                    double doubleData = 0;
                    if(enterData.GetData("CONTRACTED_POWER", ref doubleData))
                        energyTariff.ContractedPower = doubleData;
                    else
                        ModelUtils.LogMissingKeyword("CONTRACTED_POWER", dataFile, ModelUtils.ErrorTypes.Error);

                    doubleData = 0;
                    if (enterData.GetData("POWER_PEAK_HOURS", ref doubleData))
                        energyTariff.PowerPeakHours = doubleData;
                    else
                        ModelUtils.LogMissingKeyword("POWER_PEAK_HOURS", dataFile, ModelUtils.ErrorTypes.Error);

                    doubleData = 0;
                    if (enterData.GetData("FIX_TERM", ref doubleData))
                        energyTariff.FixTerm = doubleData;
                    else
                        ModelUtils.LogMissingKeyword("FIX_TERM", dataFile, ModelUtils.ErrorTypes.Error);

                    doubleData = 0;
                    if (enterData.GetData("REACTIVE_POWER_PROVIDED", ref doubleData))
                        energyTariff.ReactivePowerProvided = doubleData;
                    else
                        ModelUtils.LogMissingKeyword("REACTIVE_POWER_PROVIDED", dataFile, ModelUtils.ErrorTypes.Error);

                    doubleData = 0;
                    if (enterData.GetData("REACTIVE_POWER_RECEIVED", ref doubleData))
                        energyTariff.ReactivePowerReceived = doubleData;
                    else
                        ModelUtils.LogMissingKeyword("REACTIVE_POWER_RECEIVED", dataFile, ModelUtils.ErrorTypes.Error);

                    // Price blocks are searched within the current tariff block, and each one
                    // found is added to this tariff until no more remain.
                    while (enterData.ExtractBlock("<<BeginPrice>>", "<<EndPrice>>"))
                    {
                        EnergyTariffPrice priceObj = new EnergyTariffPrice();

                        intData = 0;
                        if (enterData.GetData("DAYLIGHT_SAVING", ref intData))
                            priceObj.DayLightSavingPeriodType =(EnergyTariffSchedule.DaylightSavingTimePeriodTypes)intData;
                        else
                            ModelUtils.LogMissingKeyword("DAYLIGHT_SAVING", dataFile, ModelUtils.ErrorTypes.Error);

                        intData = 0;
                        if (enterData.GetData("SCHEDULE_TYPE", ref intData))
                            priceObj.EnergyTariffScheduleType = (EnergyTariffSchedule.EnergyTariffScheduleTypes)intData;
                        else
                            ModelUtils.LogMissingKeyword("SCHEDULE_TYPE", dataFile, ModelUtils.ErrorTypes.Error);

                        doubleData = 0;
                        if (enterData.GetData("ACTIVE_POWER", ref doubleData))
                            priceObj.ActivePower = doubleData;
                        else
                            ModelUtils.LogMissingKeyword("ACTIVE_POWER", dataFile, ModelUtils.ErrorTypes.Error);

                        energyTariff.AddEnergyTariffPrice(priceObj);
                    }

                    // A tariff is added only after all of its prices have been attached.
                    subSystem.EnergyTariffs.Add(energyTariff);

                }
            }
        }

        /// <summary>
        /// The body is empty, so a call leaves the subsystem unchanged.
        /// </summary>
        public void Finalize(SubSystem subSystem)
        {
            
        }
    }
}

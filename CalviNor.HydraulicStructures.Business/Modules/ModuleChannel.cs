/*
 * Loads channels and their reaches from a keyword data file into a subsystem, prepares them for
 * simulation and can write them back in the same layout. The constructor calls readKeywords, which
 * runs ReadChannelDataFile. That method parses channel and reach blocks, attaches reach geometries
 * from a shapefile or a geometry collection, adds each channel, links inlet and outlet containers
 * by name, numbers the structures and rescales cross-section dimensions. The constructor then
 * checks dimensions, borrows evaporation and precipitation series from the nearest reservoir, and
 * sets each reach's current and maximum volume. All state lives in the SubSystem and its Channel
 * and ChannelReach objects, which are changed in place.
 */
#region

using System;
using System.IO;
using System.Linq;
using CalviNor.HydraulicStructures.Domain;
using CrossSection = CalviNor.HydraulicStructures.Domain.CrossSection;
using CalviNor.Shared.Domain;
using CalviNor.Utils;
using DotSpatial.Projections;
using NetTopologySuite.Geometries;
using SharpMap.Data.Providers;
using NetTopologySuite.IO;
using System.Data;

#endregion

namespace CalviNor.HydraulicStructures.Business.Modules
{
    /// <summary>
    /// Holds no fields of its own; all work happens in the constructor and the static read and
    /// write methods, acting on the SubSystem passed in.
    /// </summary>
    public class ModuleChannel
    {
        /// <summary>
        /// The data file must be read first, because the checks and volume calculations below rely
        /// on the channels, channel geometries, linked containers and rescaled cross sections that
        /// ReadChannelDataFile leaves in the subsystem.
        /// </summary>
        public ModuleChannel(SubSystem subSystem, ModuleModel model)
        {
            // After this call every channel in ChannelsInSubSystem has its reaches and already
            // rescaled dimensions, so the volumes computed further down use the rescaled values.
            readKeywords(subSystem);

            bool showMessage;
            foreach (Channel channel in subSystem.ChannelsInSubSystem)
            {
                // Reset per channel, so the summary warning is logged once for each channel with
                // at least one bad reach, while each bad reach still gets its own information
                // line.
                showMessage = false;
                // Verificar valores da Geometria
                foreach (var reach in channel.Reaches)
                {
                    // Only these dimensions are checked: Geometry1 and Geometry2 for rectangular,
                    // Geometry1 (the diameter, as halved in calculateVolumeFromDepth) for
                    // circular, and Geometry1 and Geometry3 for trapezoidal. Any other type passes
                    // without a check.
                    switch (reach.CrossSection.CrossSectionType)
                    {
                        case CrossSection.CrossSectionTypes.Rectangular:
                            if (reach.CrossSection.Geometry1 <= 0 || reach.CrossSection.Geometry2 <= 0)
                            {
                                ModelUtils.LogErrorMessage("Invalid Geometry in channel " + channel.Name + " at reach: " + reach.Name, ModelUtils.ErrorTypes.Information);
                                showMessage = true;
                            }
                            break;
                        case CrossSection.CrossSectionTypes.Circular:
                            if (reach.CrossSection.Geometry1 <= 0)
                            {
                                ModelUtils.LogErrorMessage("Invalid Geometry in channel " + channel.Name + " at reach: " + reach.Name, ModelUtils.ErrorTypes.Information);
                                showMessage = true;
                            }
                            break;
                        case CrossSection.CrossSectionTypes.Trapezoidal:
                            if (reach.CrossSection.Geometry1 <= 0 || reach.CrossSection.Geometry3 <= 0)
                            {
                                ModelUtils.LogErrorMessage("Invalid Geometry in channel " + channel.Name + " at reach: " + reach.Name, ModelUtils.ErrorTypes.Information);
                                showMessage = true;
                            }
                            break;
                    }
                }
                // The warning does not stop the run; reaches with non-positive dimensions still go
                // on to the volume calculation below.
                if (showMessage)
                    ModelUtils.LogErrorMessage("Invalid Channel Geometries found", ModelUtils.ErrorTypes.Warning);


            }


            foreach (var channel in subSystem.ChannelsInSubSystem)
            {
                // Missing containers are only logged. InletContainer and OutletContainer are null
                // when the name in the file was absent or matched no container in
                // ReadChannelDataFile.
                if (channel.InletContainer == null)
                    ModelUtils.LogErrorMessage("Channel inlet is not provided or invalid: " + channel.Name, ModelUtils.ErrorTypes.Information);
                if (channel.OutletContainer == null)
                    ModelUtils.LogErrorMessage("Channel outlet is not provided or invalid: " + channel.Name, ModelUtils.ErrorTypes.Information);

                // ve and sve hold the evaporation series borrowed from a reservoir for this
                // channel. They stay null when evaporation is off, and are handed to each eligible
                // reach in the loop below.
                TimeSeriesInformation ve = null;
                TimeSeries sve = null;
                if (channel.CalculateEvaporation)
                {
                    // Conduit channel types get the flag cleared here. The reservoir lookup below
                    // still runs, but with the flag false the reach loop marks evaporation
                    // inactive on every reach of this channel.
                    if (channel.ChannelType == Channel.ChannelTypes.Hydroelectric ||
                        channel.ChannelType == Channel.ChannelTypes.Adduction)
                    {
                        ModelUtils.LogErrorMessage(
                            "Can't calculate evaporation inside conduit channels: " + channel.Name + "\nEvaporation for this channel switched off!",
                            ModelUtils.ErrorTypes.Information);
                        channel.CalculateEvaporation = false;
                    }

                    // Among reservoirs with evaporation active, this picks the one whose geometry
                    // is closest to the channel geometry built in ReadChannelDataFile. For a
                    // channel whose first reach had no geometry, that geometry is Point(0,0), so
                    // the distance is measured from the origin.
                    var vdr = subSystem.ValleyDamedReservoirsInSubSystem.Where(vdr1 => vdr1.EvaporationActive).OrderBy(vdr1 => vdr1.Geometry.Distance(channel.Geometry)).FirstOrDefault();
                    if (vdr != null)
                    {
                        ve = vdr.EvaporationSeriesInfo;
                        sve = vdr.EvaporationSeries;
                    }
                    else
                    {
                        // Unlike the other diagnostics, this goes to the console rather than
                        // through ModelUtils. The flag is cleared so that no reach of this channel
                        // gets evaporation.
                        Console.WriteLine("Impossible to obtain evaporation info for channel: " + channel.Name);
                        Console.WriteLine("Evaporation for this channel switched off");
                        channel.CalculateEvaporation = false;
                    }
                }

                TimeSeriesInformation pi = null;
                TimeSeries spi = null;
                // Follows the same pattern as evaporation: conduit channels are switched off, and
                // the nearest reservoir with precipitation active supplies the series info and
                // series.
                if (channel.CalculatePrecipitation)
                {
                    if (channel.ChannelType == Channel.ChannelTypes.Hydroelectric ||
                        channel.ChannelType == Channel.ChannelTypes.Adduction)
                    {
                        ModelUtils.LogErrorMessage(
                            "Can't calculate precipitation inside conduit channels: " + channel.Name + "\nPrecipitation for this channel switched off!",
                            ModelUtils.ErrorTypes.Information);
                        channel.CalculatePrecipitation = false;
                    }

                    var vdr = subSystem.ValleyDamedReservoirsInSubSystem.Where(vdr1 => vdr1.PrecipitationActive).OrderBy(vdr1 => vdr1.Geometry.Distance(channel.Geometry)).FirstOrDefault();
                    if (vdr != null)
                    {
                        pi = vdr.PrecipitationSeriesInfo;
                        spi = vdr.PrecipitationSeries;
                    }
                    else
                    {
                        Console.WriteLine("Impossible to obtain precipitation info for channel: " + channel.Name);
                        Console.WriteLine("Precipitation for this channel switched off");
                        channel.CalculatePrecipitation = false;
                    }
                }

                foreach (ChannelReach channelReach in channel.Reaches)
                {

                    // CurrentVolume uses the initial depth. That depth defaults to the full height
                    // when INITIAL_WATER_DEPTH was absent, so such reaches start full.
                    channelReach.CurrentVolume = calculateVolumeFromDepth(channelReach, channelReach.InitialWaterDepth);

                    // Geometry1 is the height of rectangular and trapezoidal sections and the
                    // diameter of circular ones, so passing it as the depth gives the volume of
                    // the full section.
                    channelReach.MaximumVolume = calculateVolumeFromDepth(channelReach, channelReach.CrossSection.Geometry1);

                    // A reach still without geometry after loading gets a placeholder point at the
                    // origin.
                    if (channelReach.Geometry == null)
                        channelReach.Geometry = new Point(0, 0);


                    // Evaporation is attached only to rectangular and trapezoidal reaches.
                    // Circular reaches are set inactive even when the channel flag is on, and they
                    // also get no series.
                    if (channel.CalculateEvaporation && (channelReach.CrossSection.CrossSectionType == CrossSection.CrossSectionTypes.Rectangular ||
                        channelReach.CrossSection.CrossSectionType == CrossSection.CrossSectionTypes.Trapezoidal))
                    {
                        channelReach.EvaporationActive = true;
                        channelReach.EvaporationSeriesInfo = ve;
                        channelReach.EvaporationSeries = sve;
                    }
                    else
                    {
                        channelReach.EvaporationActive = false;
                    }

                    // Applies the same rule to precipitation: only rectangular and trapezoidal
                    // reaches of a channel with the flag on receive the reservoir's series info
                    // and series.
                    if (channel.CalculatePrecipitation && (channelReach.CrossSection.CrossSectionType == CrossSection.CrossSectionTypes.Rectangular ||
                        channelReach.CrossSection.CrossSectionType == CrossSection.CrossSectionTypes.Trapezoidal))
                    {
                        channelReach.PrecipitationActive = true;
                        channelReach.PrecipitationSeriesInfo = pi;
                        channelReach.PrecipitationSeries = spi;
                    }
                    else
                    {
                        channelReach.PrecipitationActive = false;
                    }
                }
            }
        }

        /// <summary>
        /// Reads CHANNEL_DAT. If no file name is given, or a ModelException occurs, the whole
        /// process ends. Any other exception is printed and thrown on to the caller.
        /// </summary>
        private void readKeywords(SubSystem subSystem)
        {
            string dataFile = ModelUtils.ReadFileName("CHANNEL_DAT", true);
            if (string.IsNullOrEmpty(dataFile))
                Environment.Exit(0);

            try
            {
                ReadChannelDataFile(subSystem, dataFile);
            }
            catch (ModelException)
            {
                // On a ModelException the process waits for Enter before Environment.Exit, and it
                // exits with code 0, the same as when no file name is found.
                Console.WriteLine("Press enter to exit");
                Console.ReadLine();
                Environment.Exit(0);
            }
            catch (Exception)
            {
                Console.WriteLine("Unhandled Exception");
                throw;
            }

        }

        /// <summary>
        /// Returns the water volume of a reach as the wetted cross-section area at the given depth
        /// (measured from the bottom) times Length. Section types other than the three handled
        /// throw NotImplementedException.
        /// </summary>
        private double calculateVolumeFromDepth(ChannelReach channelReach, double depth)
        {

            switch (channelReach.CrossSection.CrossSectionType)
            {
                case CrossSection.CrossSectionTypes.Rectangular:
                    // The area is depth times width (Geometry2). For example, depth 1.5, width 2
                    // and length 100 give 300.
                    return depth * channelReach.Length * channelReach.CrossSection.Geometry2;
                case CrossSection.CrossSectionTypes.Trapezoidal:
                    // m is the horizontal widening per unit of height on each side: half of (top
                    // width Geometry3 minus bottom width Geometry2), divided by the height
                    // Geometry1. For height 2, bottom 4 and top 8, m = (8 − 4) / 2 / 2 = 1. A zero
                    // height divides by zero and gives an infinite or NaN double rather than an
                    // exception.
                    double m = (channelReach.CrossSection.Geometry3 - channelReach.CrossSection.Geometry2) / 2 / channelReach.CrossSection.Geometry1;
                    // b is the water-surface width at this depth, equal to the bottom width plus
                    // m·depth on each side. With the numbers above and depth 1, b = 2·1·1 + 4 = 6.
                    double b = 2 * m * depth + channelReach.CrossSection.Geometry2;
                    // The trapezoid area is the mean of the surface and bottom widths times the
                    // depth: (6 + 4) / 2 × 1 = 5. With length 100, the volume is 500.
                    return ((b + channelReach.CrossSection.Geometry2) / 2) * depth * channelReach.Length;

                case CrossSection.CrossSectionTypes.Circular:
                    // For a circular section Geometry1 is the diameter, so r is half of it.
                    double r = channelReach.CrossSection.Geometry1 / 2;

                    double area;
                    // Exact comparisons catch the full and empty cases. The full case is what
                    // MaximumVolume hits, because it passes Geometry1 itself as the depth.
                    if (depth == channelReach.CrossSection.Geometry1)
                        area = Math.PI * r * r;
                    else if (depth == 0)
                        area = 0;
                    else
                    {
                        double h;
                        double theta;
                        // Below the centre, the wetted area is a circular segment of height h with
                        // central angle θ = 2·acos((r − h) / r) and area r²(θ − sin θ) / 2. For r
                        // = 1 and depth 0.5, θ ≈ 2.094, sin θ ≈ 0.866 and the area is ≈ 0.614.
                        if (depth < r)
                        {
                            h = depth;
                            theta = 2 * Math.Acos((r - h) / r);
                            area = r * r * (theta - Math.Sin(theta)) / 2;
                        }
                        else if (depth > r)
                        {
                            // Above the centre, the dry part on top is the segment, with h =
                            // diameter − depth, and the wet area is the full circle minus it.
                            // Depth 1.5 with r = 1 gives π − 0.614 ≈ 2.527. A depth beyond the
                            // diameter makes h negative, puts the acos argument above 1 and yields
                            // NaN.
                            h = 2 * r - depth;
                            theta = 2 * Math.Acos((r - h) / r);
                            area = Math.PI * r * r - r * r * (theta - Math.Sin(theta)) / 2;
                        }
                        else
                        {
                            // At exactly the centre the section is half full.
                            area = Math.PI * r * r / 2;
                        }
                    }
                    return channelReach.Length * area;
                default:
                    throw new NotImplementedException("Cross Section calculation not implemented");
            }
        }

        /// <summary>
        /// Writes every channel of the subsystem in the block-and-keyword layout that
        /// ReadChannelDataFile parses. For each channel it also saves the reach geometries to a
        /// separate file beside the data file.
        /// </summary>
        public static void WriteChannelDataFile(SubSystem subSystem, string dataFile)
        {
            // Nothing is completed until ed.Save runs after the loop. An exception inside the loop
            // leaves Save uncalled.
            using (EnterData ed = new EnterData(dataFile, System.IO.FileAccess.Write, true))
            {


                foreach (var channel in subSystem.ChannelsInSubSystem)
                {
                    ed.WriteLine("<BeginChannel>");
                    ed.WriteLine("NAME", channel.Name);

                    // Adduction channels are always written with an open/close time of 0, whatever
                    // value they hold.
                    if (channel.ChannelType == Channel.ChannelTypes.Adduction)
                        ed.WriteLine("DEFAULT_OPEN_CLOSE_TIME", 0.0);
                    else
                        ed.WriteLine("DEFAULT_OPEN_CLOSE_TIME", channel.DefaultOpenClosingTime);

                    ed.WriteLine("LOSS_COEFFICIENT", channel.WaterLossCoeficient);
                    ed.WriteLine("GEOMETRY_FILE", channel.ChannelReachFile);
                    // Enum values are written as integers, and ReadChannelDataFile casts them
                    // back. Reordering the members of ChannelTypes or CrossSectionTypes therefore
                    // changes the meaning of existing files.
                    ed.WriteLine("TYPE", (int)channel.ChannelType);
                    // Container names are written only when a container object is linked. A
                    // channel whose container name did not resolve loses that keyword on the next
                    // save, even though the name was read.
                    if (channel.InletContainer != null)
                    {
                        ed.WriteLine("INLET_CONTAINER", channel.InletContainer.Name);
                    }
                    if (channel.OutletContainer != null)
                    {
                        ed.WriteLine("OUTLET_CONTAINER", channel.OutletContainer.Name);
                    }

                    ed.WriteLine("EVAPORATION", channel.CalculateEvaporation);
                    ed.WriteLine("PRECIPITATION", channel.CalculatePrecipitation);

                    //CHANNEL REACH GEOMETRY FILE
                    NamedGeometryCollection ngc = new NamedGeometryCollection();
                    // Geometries are collected in reach order alongside the reach blocks. That is
                    // the positional order the non-shapefile branch of ReadChannelDataFile uses
                    // when it assigns geometries by index.
                    foreach (ChannelReach channelReach in channel.Reaches)
                    {
                        ngc.AddNamedGeometry(new NamedGeometry(channelReach.Name, channelReach.Geometry));
                        ed.WriteLine("<<BeginReach>>");
                        ed.WriteLine("NAME", channelReach.Name);
                        ed.WriteLine("LENGTH", channelReach.Length);
                        ed.WriteLine("MAX_FLOW", channelReach.MaximumFlow);
                        // HEIGHT holds Geometry1 for every type, and the width keywords follow the
                        // type, mirroring the reader's switch. An unknown type throws
                        // ArgumentOutOfRangeException after this channel's earlier lines have
                        // already been written.
                        if (channelReach.CrossSection != null)
                        {
                            ed.WriteLine("CROSS_SECTION_TYPE", (int)channelReach.CrossSection.CrossSectionType);
                            ed.WriteLine("HEIGHT", channelReach.CrossSection.Geometry1);
                            switch (channelReach.CrossSection.CrossSectionType)
                            {
                                case CrossSection.CrossSectionTypes.Rectangular:
                                    ed.WriteLine("WIDTH", channelReach.CrossSection.Geometry2);
                                    break;
                                case CrossSection.CrossSectionTypes.Trapezoidal:
                                    ed.WriteLine("BOTTOM_WIDTH", channelReach.CrossSection.Geometry2);
                                    ed.WriteLine("TOP_WIDTH", channelReach.CrossSection.Geometry3);
                                    break;
                                case CrossSection.CrossSectionTypes.Circular:
                                    break;
                                default:
                                    throw new ArgumentOutOfRangeException();
                            }
                        }

                        ed.WriteLine("INITIAL_WATER_DEPTH", channelReach.InitialWaterDepth);
                        ed.WriteLine("TIME_SERIES", channelReach.WriteTimeSeries);
                        ed.WriteLine("<<EndReach>>");
                    }

                    // ChannelReachFile is resolved relative to the data file's folder, with
                    // forward slashes turned into backslashes and "%20" into spaces. After a
                    // shapefile import this name already ends in .xml.
                    string outputGeometryFile =
                        Path.Combine(Path.GetDirectoryName(dataFile), channel.ChannelReachFile.Replace("/", "\\").Replace("%20", " "));

                    ngc.SaveAs(outputGeometryFile);
                    ed.WriteLine("<EndChannel>");
                }
                // Save is called once, after all channels have been written.
                ed.Save();
            }
        }

        /// <summary>
        /// Parses every channel block into Channel and ChannelReach objects, attaches geometries
        /// and adds each channel to the subsystem. After the loop it links containers, creates
        /// order numbers and rescales cross sections. It is called from readKeywords and is also
        /// public.
        /// </summary>
        public static void ReadChannelDataFile(SubSystem subSystem, string dataFile)
        {
            using (EnterData ed = new EnterData(dataFile, System.IO.FileAccess.Read, false))
            {
                // Rewinds the buffer so block extraction starts from the top of the file.
                ed.RewindBuffer();
                // Runs once for each channel block that ExtractBlock reports; the keyword reads
                // and the nested reach loop below work on that block.
                while (ed.ExtractBlock("<BeginChannel>", "<EndChannel>"))
                {
                    Channel channel = new Channel();
                    string sValue = "";
                    if (ed.GetData("NAME", ref sValue))
                        channel.Name = sValue;
                    else
                        ModelUtils.LogMissingKeyword("NAME", dataFile, ModelUtils.ErrorTypes.Warning);

                    // ExternalID is the text between the first '=' and the next ')'. For example,
                    // "Canal (ID=57)" gives "57"; a name with another '=' before the ID marker
                    // yields a different fragment.
                    if (channel.Name.Contains("ID="))
                    {
                        string ID = channel.Name.Split('=')[1].Split(')')[0];
                        channel.ExternalID = ID;
                    }

                    int IValue = 0;
                    // The integer is cast to the enum without a range check, so a number outside
                    // the declared members is kept as it is.
                    if (ed.GetData("TYPE", ref IValue))
                        channel.ChannelType = (Channel.ChannelTypes)IValue;
                    else
                        ModelUtils.LogMissingKeyword("TYPE", dataFile, ModelUtils.ErrorTypes.Warning);

                    double DValue = 300;
                    // DefaultOpenClosingTime is assigned only when the keyword is present;
                    // otherwise the Channel keeps whatever value it already has.
                    if (ed.GetData("DEFAULT_OPEN_CLOSE_TIME", ref DValue))
                        channel.DefaultOpenClosingTime = DValue;

                    double RValue = 0.0;
                    if (ed.GetData("LOSS_COEFFICIENT", ref RValue))
                        channel.WaterLossCoeficient = RValue;

                    string geometryFile = "";
                    // geometryFile stays "" when GEOMETRY_FILE is absent. The combined path is
                    // then the folder itself, File.Exists returns false, and the import error
                    // further down is logged.
                    if (ed.GetData("GEOMETRY_FILE", ref geometryFile))
                        channel.ChannelReachFile = geometryFile;

                    sValue = "";
                    // Only names are stored here; the container objects are resolved after all
                    // channel blocks have been read.
                    if (ed.GetData("INLET_CONTAINER", ref sValue))
                        channel.InletContainerName = sValue;
                    else
                        ModelUtils.LogMissingKeyword("INLET_CONTAINER", dataFile, ModelUtils.ErrorTypes.Warning);

                    sValue = "";
                    if (ed.GetData("OUTLET_CONTAINER", ref sValue))
                        channel.OutletContainerName = sValue;
                    else
                        ModelUtils.LogMissingKeyword("OUTLET_CONTAINER", dataFile, ModelUtils.ErrorTypes.Warning);

                    bool evap = false;
                    // The return value is not checked, so the flag takes whatever evap holds after
                    // the call, starting from false.
                    ed.GetData("EVAPORATION", ref evap);
                    channel.CalculateEvaporation = evap;

                    bool precip = false;
                    ed.GetData("PRECIPITATION", ref precip);
                    channel.CalculatePrecipitation = precip;


                    // Reach blocks inside the current channel become ChannelReach objects in file
                    // order. That order sets the Reaches indices used for positional geometry
                    // assignment and for neighbour lookups in GetPreviousOrNextReachValue.
                    while (ed.ExtractBlock("<<BeginReach>>", "<<EndReach>>"))
                    {
                        ChannelReach channelReach = new ChannelReach();
                        string sValue2 = "";
                        if (ed.GetData("NAME", ref sValue2))
                            channelReach.Name = sValue2;
                        else
                            ModelUtils.LogMissingKeyword("ID", dataFile, ModelUtils.ErrorTypes.Warning);

                        double DValue2 = 0;
                        if (ed.GetData("LENGTH", ref DValue2))
                            channelReach.Length = DValue2;
                        else
                            ModelUtils.LogMissingKeyword("LENGTH", dataFile, ModelUtils.ErrorTypes.Warning);

                        double RValue2 = double.NaN;
                        if (ed.GetData("MAX_FLOW", ref RValue2))
                            channelReach.MaximumFlow = RValue2;
                        else
                            ModelUtils.LogMissingKeyword("MAX_FLOW", dataFile, ModelUtils.ErrorTypes.Warning);

                        // Every reach read here gets a new cross section that points back to its
                        // reach.
                        channelReach.CrossSection = new CrossSection();
                        channelReach.CrossSection.ChannelReach = channelReach;

                        int CSType = 0;
                        if (ed.GetData("CROSS_SECTION_TYPE", ref CSType))
                            channelReach.CrossSection.CrossSectionType =
                                (CrossSection.CrossSectionTypes)CSType;
                        else
                            ModelUtils.LogMissingKeyword("CROSS_SECTION_TYPE", dataFile, ModelUtils.ErrorTypes.Warning);

                        // Geometry1 is read as HEIGHT: the height of rectangular and trapezoidal
                        // sections and the diameter of circular ones.
                        double R2Value = double.MinValue;
                        if (ed.GetData("HEIGHT", ref R2Value))
                            channelReach.CrossSection.Geometry1 = R2Value;
                        else
                            ModelUtils.LogMissingKeyword("HEIGHT", dataFile, ModelUtils.ErrorTypes.Warning);

                        double wValue = double.MinValue;
                        double w1Value = double.MinValue;
                        // Which width keywords are read depends on the type, and circular reads
                        // none. Any other type value throws NotSupportedException, which
                        // readKeywords prints as "Unhandled Exception" and rethrows.
                        switch (channelReach.CrossSection.CrossSectionType)
                        {
                            case CrossSection.CrossSectionTypes.Trapezoidal:

                                if (ed.GetData("BOTTOM_WIDTH", ref wValue))
                                    channelReach.CrossSection.Geometry2 = wValue;
                                else
                                    ModelUtils.LogMissingKeyword("BOTTOM_WIDTH", dataFile, ModelUtils.ErrorTypes.Warning);

                                if (ed.GetData("TOP_WIDTH", ref w1Value))
                                    channelReach.CrossSection.Geometry3 = w1Value;
                                else
                                    ModelUtils.LogMissingKeyword("TOP_WIDTH", dataFile, ModelUtils.ErrorTypes.Warning);
                                break;
                            case CrossSection.CrossSectionTypes.Rectangular:
                                if (ed.GetData("WIDTH", ref wValue))
                                    channelReach.CrossSection.Geometry2 = wValue;
                                else
                                    ModelUtils.LogMissingKeyword("WIDTH", dataFile, ModelUtils.ErrorTypes.Warning);
                                break;
                            case CrossSection.CrossSectionTypes.Circular:
                                break;
                            default:
                                throw new NotSupportedException("Invalid Cross Section Type. Channel Reach ID :" + channelReach.ID);
                        }

                        double iWD = 0.0;
                        // A missing initial depth means a full section. The value is in the file's
                        // units and is rescaled together with Geometry1 during normalization
                        // below.
                        if (ed.GetData("INITIAL_WATER_DEPTH", ref iWD))
                            channelReach.InitialWaterDepth = iWD;
                        else
                            channelReach.InitialWaterDepth = channelReach.CrossSection.Geometry1;

                        bool writeTimeSeries = false;

                        if (ed.GetData("TIME_SERIES", ref writeTimeSeries))
                            channelReach.WriteTimeSeries = writeTimeSeries;
                        else
                            channelReach.WriteTimeSeries = false;



                        channel.AddChannelReach(channelReach);
                    } //end reach


                    // The geometry file path is taken relative to the data file's folder.
                    string geometryFileName = Path.Combine(Path.GetDirectoryName(dataFile), geometryFile);
                    if (File.Exists(geometryFileName))
                    {
                        // The extension is lower-cased before comparing, so ".SHP" also takes the
                        // shapefile branch.
                        if (Path.GetExtension(geometryFileName).ToLower() == ".shp")
                        {
                            // Shapefile coordinates are reprojected from a fixed projected
                            // coordinate system, given as Proj4 text, to geographic WGS 1984.
                            CoordinateTransformation transformation =
                            new CoordinateTransformation();

                            transformation.Source =
                            ProjectionInfo.FromProj4String(" +x_0=200103 +y_0=299822 +lat_0=39.6666666666667 +lon_0=-8.13190611111111 +proj=tmerc +a=6378388 +b=6356911.94612795 +no_defs");
                            transformation.Target = KnownCoordinateSystems.Geographic.World.WGS1984;

                            var shape = new ShapeFile(geometryFileName);

                            shape.Open();
                            // Features are matched only when the feature count equals the reach
                            // count. Otherwise nothing is assigned, and both id lists are printed
                            // for comparison.
                            if (shape.GetFeatureCount() == channel.Reaches.Count)
                            {
                                for (uint jj = 0; jj < shape.GetFeatureCount(); jj++)
                                {
                                    var fdr = shape.GetFeature(jj);

                                    // The second attribute column of each feature is read as an
                                    // integer id; a non-numeric value makes Convert.ToInt32 throw.
                                    var id = Convert.ToInt32(fdr.ItemArray[1]);
                                    // A feature matches the reach whose name contains "(ID=<id>)".
                                    // The closing parenthesis keeps id 12 from matching
                                    // "(ID=123)". SingleOrDefault throws if two reach names
                                    // contain the same marker.
                                    var c = channel.Reaches.Where(c1 => c1.Name.Contains("(ID=" + id + ")")).SingleOrDefault();
                                    if (c != null)
                                    {
                                        c.Geometry = GeometryTransform.TransformGeometry(
                                            fdr.Geometry,
                                            transformation.Source,
                                            transformation.Target, NetTopologySuite.Geometries.GeometryFactory.Default);
                                    }
                                    else
                                    {
                                        ModelUtils.LogErrorMessage("Error importing Channel Geometry of channel " + channel.Name + " with id " + id, ModelUtils.ErrorTypes.Information);
                                    }
                                }
                            }
                            else
                            {
                                ModelUtils.LogErrorMessage("Number of elements is inconsistent " + channel.Name, ModelUtils.ErrorTypes.Information);
                                Console.WriteLine("SHAPEFILE");
                                for (uint jj = 0; jj < shape.GetFeatureCount(); jj++)
                                {
                                    var fdr = shape.GetFeature(jj);
                                    var id = Convert.ToInt32(fdr.ItemArray[1]);
                                    Console.WriteLine("----- " + id);
                                }

                                Console.WriteLine("CHANNAL");
                                foreach (ChannelReach c in channel.Reaches)
                                {
                                    // Prints the four characters after "(ID=". For example, "R
                                    // (ID=1234)" prints "1234".
                                    Console.WriteLine("----- " + c.Name.Substring(c.Name.IndexOf("(ID=") + 4, 4));
                                }

                            }
                            shape.Close();
                            // After a shapefile import, the file name is switched to .xml.
                            // WriteChannelDataFile then saves the reach geometries as a
                            // NamedGeometryCollection under that name.
                            channel.ChannelReachFile = channel.ChannelReachFile.Replace(".shp", ".xml");
                        }
                        else
                        {
                            // Other geometry files are loaded as a NamedGeometryCollection and
                            // assigned by position, ignoring names. If the counts differ, the
                            // reaches are left without geometry and nothing is logged.
                            var ngc = NamedGeometryCollection.Load(geometryFileName);
                            if (ngc.NamedGeometries.Count == channel.Reaches.Count)
                            {
                                for (int jj = 0; jj < ngc.NamedGeometries.Count; jj++)
                                {
                                    channel.Reaches[jj].Geometry = ngc.NamedGeometries[jj].Geometry;
                                }
                            }
                        }
                    }
                    else
                    {
                        ModelUtils.LogErrorMessage("Error importing Channel Geometry of channel " + channel.Name, ModelUtils.ErrorTypes.Information);
                    }

                    //set channel geometry to join all the reaches
                    if (channel.Reaches[0].Geometry != null)
                    {
                        channel.Geometry = GeometryFactory.Default.BuildGeometry(channel.Reaches.Where(r => r.Geometry != null).Select(r => r.Geometry).ToList());
                    }
                    else
                    {
                        channel.Geometry = new Point(0, 0);
                    }

                    // Channels are added one by one; the linking loop below runs over
                    // ChannelsInSubSystem only after all blocks have been read.
                    HydraulicStructuresHandler.AddWaterStructureToSubSystem(channel, subSystem);



                } //end while
            }

            foreach (var channel in subSystem.ChannelsInSubSystem)
            {
                // Names are compared after removing accents, so "Ligação" matches "Ligacao".
                // SingleOrDefault gives null when no container matches and throws when two do.
                channel.InletContainer = subSystem.WaterContainers.SingleOrDefault(x => CultureManager.RemoveAccents(x.Name) == CultureManager.RemoveAccents(channel.InletContainerName));
                channel.OutletContainer = subSystem.WaterContainers.SingleOrDefault(x => CultureManager.RemoveAccents(x.Name) == CultureManager.RemoveAccents(channel.OutletContainerName));
            }

            // This exact-name override runs after the general linking. If a channel with this name
            // exists, its outlet is replaced by the container with the given exact name, or by
            // null if that container is absent, with no accent folding.
            var chnn = subSystem.ChannelsInSubSystem.SingleOrDefault(x => x.Name == "Ligação Alvito-Pisão");
            if (chnn != null)
            {
                chnn.OutletContainer = subSystem.WaterContainers.SingleOrDefault(x => x.Name == "S1 (ID=984)");

            }

            // Order numbers are created once all channels are added and their containers linked,
            // and before dimensions are rescaled.
            HydraulicStructuresHandler.CreateOrderNumbers(subSystem);

            // Geometry Normalization
            foreach (var reach in subSystem.ChannelReachessInSubSystem)
            {
                // Reaches without a cross section are skipped.
                if (reach.CrossSection != null)
                {
                    switch (reach.CrossSection.CrossSectionType)
                    {
                        case CrossSection.CrossSectionTypes.Rectangular:
                            // The depth test uses Geometry1 before the next line rescales it;
                            // swapping the two lines would leave the depth unscaled. For example,
                            // height 1500 with depth 800 becomes 1.5 and 0.8.
                            if (reach.CrossSection.Geometry1 > 100)
                                reach.InitialWaterDepth = reach.InitialWaterDepth / 1000;
                            reach.CrossSection.Geometry1 = normalizeCrossSectionValueToMeters(reach, reach.CrossSection.Geometry1, 1);
                            reach.CrossSection.Geometry2 = normalizeCrossSectionValueToMeters(reach, reach.CrossSection.Geometry2, 2);
                            break;
                        case CrossSection.CrossSectionTypes.Trapezoidal:
                            if (reach.CrossSection.Geometry1 > 100)
                                reach.InitialWaterDepth = reach.InitialWaterDepth / 1000;
                            reach.CrossSection.Geometry1 = normalizeCrossSectionValueToMeters(reach, reach.CrossSection.Geometry1, 1);
                            reach.CrossSection.Geometry2 = normalizeCrossSectionValueToMeters(reach, reach.CrossSection.Geometry2, 2);
                            reach.CrossSection.Geometry3 = normalizeCrossSectionValueToMeters(reach, reach.CrossSection.Geometry3, 3);
                            break;
                        case CrossSection.CrossSectionTypes.Circular:
                            // Circular sections pass through normalizeCrossSectionValueToMeters,
                            // which skips the division rule for them, so only a zero diameter
                            // changes, and it is borrowed from a neighbour.
                            reach.CrossSection.Geometry1 = normalizeCrossSectionValueToMeters(reach, reach.CrossSection.Geometry1, 1);
                            break;
                        default:
                            throw new ArgumentOutOfRangeException();
                    }
                }
            }

        }

        /// <summary>
        /// For non-circular sections, values above 100 are divided by 1000 and a note is appended
        /// to Description; for example, 2500 becomes 2.5. A zero value is replaced by a neighbour's
        /// value. Values from 0 to 100, and negatives, pass unchanged.
        /// </summary>
        private static double normalizeCrossSectionValueToMeters(ChannelReach reach, double geometryValue, int geometryParameter)
        {
            double result = geometryValue;
            if (reach.CrossSection == null || reach.CrossSection.CrossSectionType != CrossSection.CrossSectionTypes.Circular)
            {
                if (geometryValue > 100)
                {
                    result = geometryValue / 1000;
                    reach.Description += string.Format("Valor Corrigido Geometry{2} de {0} para {1}\n", geometryValue, result, geometryParameter);
                }
            }

            // The test uses the original geometryValue. Zero and values above 100 cannot both
            // apply, so borrowing replaces only zeros.
            if (geometryValue == 0)
            {
                result = GetPreviousOrNextReachValue(reach, geometryParameter);
            }

            return result;
        }

        /// <summary>
        /// Looks first at the previous reach and uses its value as stored, but only when its
        /// section type matches. If that yields 0 or there is no previous reach, it tries the next
        /// reach of the same type. If neither helps, it returns 0 and appends an error note to
        /// Description.
        /// </summary>
        private static double GetPreviousOrNextReachValue(ChannelReach reach, int geometryParameter)
        {
            double result = 0.0;
            Channel channel = reach.Channel;
            ChannelReach prevReach = null;
            ChannelReach nextReach = null;
            // The first reach has no previous neighbour and the last has no next one. A channel
            // with a single reach has neither, so the result is 0.
            int index = channel.Reaches.IndexOf(reach);
            if (index >= 1)
            {
                prevReach = channel.Reaches[index - 1];
            }

            if (index < channel.Reaches.Count - 1)
            {
                nextReach = channel.Reaches[index + 1];
            }

            if (prevReach != null)
                if (prevReach.CrossSection.CrossSectionType == reach.CrossSection.CrossSectionType)
                {
                    if (geometryParameter == 1)
                        result = prevReach.CrossSection.Geometry1;
                    else if (geometryParameter == 2)
                        result = prevReach.CrossSection.Geometry2;
                    else
                        result = prevReach.CrossSection.Geometry3;

                }

            // A matching previous reach whose own value is 0 counts as no help, and the search
            // moves on to the next reach.
            if (result != 0.0 && prevReach != null)
            {
                reach.Description += string.Format("Valor Corrigido Geometry{2}, obtido do Reach Anterior {0} para {1}\n", prevReach.Name, result, geometryParameter);
            }
            else
            {
                if (nextReach != null)
                    if (nextReach.CrossSection.CrossSectionType == reach.CrossSection.CrossSectionType)
                    {
                        if (geometryParameter == 1)
                            result = nextReach.CrossSection.Geometry1;
                        else if (geometryParameter == 2)
                            result = nextReach.CrossSection.Geometry2;
                        else
                            result = nextReach.CrossSection.Geometry3;

                        // The next reach's value is scaled by the same rule as in
                        // normalizeCrossSectionValueToMeters (above 100 and not circular, divide
                        // by 1000), while the previous reach's value is used as stored.
                        if (result > 100 && reach.CrossSection.CrossSectionType != CrossSection.CrossSectionTypes.Circular)
                            result = result / 1000;

                    }

                if (result != 0.0 && nextReach != null)
                {
                    reach.Description += string.Format("Valor Corrigido Geometry{2}, obtido do Reach Seguinte {0} para {1}\n", nextReach.Name, result, geometryParameter);
                }
                else
                {
                    // The result stays 0.0, and the caller stores that zero as the dimension.
                    reach.Description += string.Format("ERRO:Valor NÃO Corrigido Geometry{0}. Reach Anterior e Seguinte inválidos\n", geometryParameter);
                }
            }


            return result;
        }

        public void Finalize(SubSystem subSystem)
        {

        }
    }
}

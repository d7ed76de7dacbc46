/*
 * Keeps the vertical geometry of a model run and reads or writes it as <begindomain> blocks in a
 * keyword file through EnterData. The geometry is two global values plus a list of GeometryDomain
 * entries. Layer thicknesses appear either as a LAYERTHICKNESS list key or as a <<beginlayers>>
 * block with one value per line. WriteToFile picks the form from the domain type. ReadFromFile
 * takes the key when present and otherwise the block, but reads the block only when Equidistant is
 * negative. Both file methods catch any exception and return its message, so an empty string means
 * success.
 */
namespace CalviNor.Models.MohidWater.NumericalModel.Modules
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.IO;
    using CalviNor.Utils;

    public class ModuleGeometry
    {
        #region Properties

        private IList<GeometryDomain> geometryDomains;
        public IList<GeometryDomain> GeometryDomains { get => geometryDomains; set => geometryDomains = value; }

		private double minimumDepth;
		public double MinimumDepth { get => minimumDepth; set => minimumDepth = value; }

		private int facesOption;
		public int FacesOption { get => facesOption; set => facesOption = value; }

		#endregion

		/// <summary>
		/// Without setDefaultGeometry the domain list starts empty; with it, one domain built by
		/// GeometryDomain(true) is added, and ReadFromFile appends after it.
		/// </summary>
		public ModuleGeometry(bool setDefaultGeometry)
        {
            GeometryDomains = new List<GeometryDomain>();

            if (setDefaultGeometry)
            {
                var lay = new GeometryDomain(true);
                GeometryDomains.Add(lay);
            }
        }
        public string ReadFromFile(string fileName)
        {
            string ret = "";

            try
            {
                using (EnterData data = new EnterData(fileName, FileAccess.Read, true))
                {
                    bool bi = false;
                    string si = "";
                    int ii = 0;
                    double di = 0;
                    IList<double> ili = new List<double>();

                    // Global keys are read once before the domain blocks; each is assigned only
                    // when GetData returns true.
                    if (data.GetData("MINIMUMDEPTH", ref di))
                        MinimumDepth = di;

                    if (data.GetData("FACESOPTION", ref ii))
                        FacesOption = ii;

                    while (data.ExtractBlock("<begindomain>", "<enddomain>"))
                    {
                        // Each block starts from GeometryDomain(false), so keys absent from the
                        // file keep that constructor's values.
                        var lay = new GeometryDomain(false);

                        if (data.GetData("LAGRANGIAN", ref bi))
                            lay.Lagrangian = bi;

                        if (data.GetData("ID", ref ii))
                            lay.Id = ii;

                        if (data.GetData("LAYERS", ref ii))
                            lay.Layers = ii;

                        if (data.GetData("EQUIDISTANT", ref di))
                            lay.Equidistant = di;

                        if (data.GetData("TOLERANCEDEPTH", ref di))
                            lay.ToleranceDepth = di;

                        if (data.GetData("DOMAINDEPTH", ref di))
                            lay.DomainDepth = di;

                        if (data.GetData("MININITIALLAYERTHICKNESS", ref di))
                            lay.MinInitialLayerThickness = di;

                        if (data.GetData("MAX_THICKNESS_GRAD", ref di))
                            lay.MaxThicknessGrad = di;

                        if (data.GetData("MINEVOLVELAYERTHICKNESS", ref di))
                            lay.MinEvolveLayerThickness = di;

                        if (data.GetData("DISPLACEMENT_LIMIT", ref di))
                            lay.DisplacementLimit = di;

                        if (data.GetData("TYPE", ref si))
                            lay.Type = si;
                        
                        // The LAYERTHICKNESS key wins. The line block is read only when the key is
                        // absent and Equidistant is negative, whether that value came from the
                        // file or from the constructor.
                        if (data.GetData("LAYERTHICKNESS", ref ili))
                            lay.LayerThickness = ili;
                        else
                        {
							if (lay.Equidistant < 0)
							{
								while (data.ExtractBlock("<<beginlayers>>", "<<endlayers>>"))
								{
									var limits = data.GetReadingLimits();
									// Reads every line from StartLine to EndLine inclusive,
									// removes its spaces and converts it. For example, a line "
									// 0.25 " becomes 0.25 and is appended to LayerThickness.
									for (int i = limits.StartLine; i <= limits.EndLine; i++)
									{
										lay.LayerThickness.Add(EnterData.ConvertToDouble(data.GetFullLine(i).Replace(" ", string.Empty)));
									}
								}
							}
                        }
                        this.GeometryDomains.Add(lay);
                    }
                }

            }
            catch (Exception ex)
            {
                // Any exception ends the read; domains already appended stay in the list.
                ret = ex.Message;
            }

            return ret;
        }
               
        public string WriteToFile(string fileName)
        {
            string ret = "";

            try
            {
                using (EnterData data = new EnterData(fileName, FileAccess.Write, true))
                {
                    // Global keys come first and are written unconditionally.
                    data.SetData("MINIMUMDEPTH", this.MinimumDepth);
                    data.SetData("FACESOPTION", this.FacesOption);
                    data.Save();

                    foreach (var item in this.GeometryDomains)
                    {
                        data.WriteLine("");
                        data.WriteLine("<begindomain>");

                        data.SetData("ID", item.Id);
                        data.SetData("TYPE", item.Type);
                        data.SetData("LAYERS", item.Layers);
                        data.SetData("TOLERANCEDEPTH", item.ToleranceDepth);
                        data.SetData("DOMAINDEPTH", item.DomainDepth);
                        data.SetData("MININITIALLAYERTHICKNESS", item.MinInitialLayerThickness);
                        // Left out while unset (0), so a file without it is written without it.
                        if (item.MaxThicknessGrad > 0)
                            data.SetData("MAX_THICKNESS_GRAD", item.MaxThicknessGrad);
                        data.SetData("LAGRANGIAN", item.Lagrangian);
                        // The two Lagrangian settings are written only when Lagrangian is true,
                        // while the reader takes them whenever they are present.
                        if (item.Lagrangian)
                        {
                            data.SetData("MINEVOLVELAYERTHICKNESS", item.MinEvolveLayerThickness);
                            data.SetData("DISPLACEMENT_LIMIT", item.DisplacementLimit);
                        }                                
                        if (item.Equidistant > 0)
                        {
                            data.SetData("EQUIDISTANT", item.Equidistant);
                        }
                        else
                        {
                            if (item.Type == "SIGMA" || item.Type == "CARTESIAN")
                            {
                                data.WriteLine("<<beginlayers>>");
                                double layThk;
                                foreach (var lyt in item.LayerThickness)
                                {
                                    layThk = lyt;
                                    // Uses the invariant culture, so the decimal separator is
                                    // always a point.
                                    data.WriteLine(Convert.ToString(layThk, CultureInfo.InvariantCulture));
                                }
                                data.WriteLine("<<endlayers>>");
                            }
                            else
                            {
                                data.SetData("LAYERTHICKNESS", item.LayerThickness);
                            }
                        }

                        data.WriteLine("<enddomain>");
                    }

                    // Save is called here once for all domains, after the earlier call that
                    // follows the global keys.
                    data.Save();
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

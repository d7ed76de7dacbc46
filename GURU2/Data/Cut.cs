/*
 * Groups the radar sweeps taken at one elevation angle into a single layer group and answers
 * product lookups across them. The list constructor averages the sweeps' tilt angles and then
 * renames products that repeat across sweeps, so each name points to one sweep. The single-sweep
 * constructor does no renaming. SelectUniqueProduct keeps state between calls in Requested and
 * Provided, so each call can return a different product.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace GURU2.Data
{
    public class Cut : DatasetLayerGroup
    {
        /// <summary>
        /// Both constructors overwrite this default with the sweep tilt angle, or with the mean
        /// angle for several sweeps.
        /// </summary>
        public double FixedAngle = double.NegativeInfinity;
        public List<Sweep> Sweeps = new List<Sweep>();
        public List<Sweep> NonDataSweeps = new List<Sweep>();
        /// <summary>
        /// Counts SelectUniqueProduct calls that returned a product; values 0 to 3 choose the
        /// reflectivity, velocity, correlation and differential-reflectivity searches in turn.
        /// </summary>
        private int Requested = 0;
        /// <summary>
        /// Names already returned by SelectUniqueProduct, in order; the fallback search skips them.
        /// </summary>
        private List<string> Provided = new List<string>();

        /// <summary>
        /// The caller's list is held by reference, not copied, so the renaming below acts on the
        /// caller's Sweep objects. An empty list makes Average throw.
        /// </summary>
        public Cut(List<Sweep> swps, int idx, int angIdx, int VCP = -1)
        {
            Sweeps = swps;
            FixedAngle = Sweeps.Average(x => x.FixedTiltAngle);
            Index = idx;
            LayerIndex = angIdx;
            Type = LayerGroupType.Sweep;
            // Runs last because it reads Sweeps, and the renamed names must be in place before
            // lookups.
            RenameProducts(VCP);
        }

        /// <summary>
        /// Builds a one-sweep cut with no renaming, so names are never suffixed.
        /// </summary>
        public Cut(Sweep swp, int idx, int angIdx = -1)
        {
            Sweeps.Add(swp);
            FixedAngle = swp.FixedTiltAngle;
            Index = idx;
            LayerIndex = angIdx;
            Type = LayerGroupType.Sweep;
        }

        public override DatasetLayer GetLayer(string Product) { return GetSweep(Product); }
        /// <summary>
        /// Returns only the data sweeps; NonDataSweeps are reachable only through GetSweep and the
        /// product-list methods.
        /// </summary>
        public override List<DatasetLayer> GetAllLayers() { List<DatasetLayer> swps = new List<DatasetLayer>(); foreach (var sw in Sweeps) swps.Add(sw); return swps; }
        /// <summary>
        /// Returns the first data sweep whose Products or MultiChannelProducts holds the name; only
        /// then are non-data sweeps checked, and null means no match.
        /// </summary>
        public Sweep GetSweep(string prod)
        {
            foreach (var swp in Sweeps)
            {
                if (swp.Products.Contains(prod) || swp.MultiChannelProducts.Contains(prod))
                    return swp;
            }
            // Only Products is checked for non-data sweeps, not MultiChannelProducts.
            foreach (var nswp in NonDataSweeps)
            {
                if (nswp.Products.Contains(prod))
                    return nswp;
            }
            return null;
        }
        /// <summary>
        /// Gives one inner list per data sweep, in Sweeps order, so an outer index matches a sweep
        /// index.
        /// </summary>
        public override List<List<string>> GetProducts()
        {
            var productList = new List<List<string>>();
            foreach (var swp in Sweeps)
            {
                var prds = swp.GetProducts();
                productList.Add(prds);
            }
            return productList;
        }
        public override List<List<string>> GetRGBProducts()
        {
            var productList = new List<List<string>>();
            foreach (var swp in Sweeps)
            {
                var prds = swp.GetRGBProducts();
                productList.Add(prds);
            }
            return productList;
        }
        public override List<List<string>> GetNonDataProducts()
        {
            var productList = new List<List<string>>();
            foreach (var swp in NonDataSweeps)
            {
                var prds = swp.GetProducts();
                productList.Add(prds);
            }
            return productList;
        }
        /// <summary>
        /// Flattens data sweeps first and then non-data sweeps; names are not de-duplicated.
        /// </summary>
        public override List<string> GetAllProducts()
        {
            List<string> prods = new List<string>();
            foreach(var swp in Sweeps)
            {
                var prd = swp.GetProducts();
                prods = prods.Concat(prd).ToList();
            }
            foreach(var swp in NonDataSweeps)
            {
                prods = prods.Concat(swp.GetProducts()).ToList();
            }
            return prods;
        }
        public override DateTime GetStartTime()
        {
            // Uses the first sweep; an empty Sweeps list throws.
            return Sweeps[0].GetStartTime();
        }

        public override double GetSlice()
        {
            return FixedAngle;
        }
        /// <summary>
        /// Auto-rename cut slice products, such that "REF", "REF_1", "REF_2", etc.
        /// </summary>
        public void RenameProducts(int VCP)
        {
            // This early return also skips UpdateProductLabels at the end.
            if (VCP == -1 || Sweeps.Count == 1)
                return;
            if ((VCP == 121 || VCP == 112) && Sweeps.Count > 1)
            {
                // Shared by every sweep after the first, so numbering carries on from one sweep to
                // the next.
                Dictionary<string, int> ProdNums = new Dictionary<string, int>();
                //Don't rename base super-resolution slice
                for (int t = 1; t < Sweeps.Count; t++)
                {
                    var swpp = Sweeps[t];
                    var prods = swpp.GetProducts();
                    //Check for MAX extended slices (i.e. product names end in a digit)
                    bool nums = false;
                    foreach (string prd in prods)
                    {
                        // An empty product name would make Last throw here.
                        if (char.IsDigit(prd.Last()))
                        {
                            nums = true;
                            break;
                        }
                    }
                    if (!nums)       //Simple product rename
                    {
                        // Each name gets its running count; REF also gets "_D". For example, REF
                        // and VEL become REF_D1 and VEL1 in sweep 1, then REF_D2 and VEL2 in sweep
                        // 2.
                        for (int p = 0; p < prods.Count; p++)
                        {
                            string prod = prods[p];
                            if (!ProdNums.ContainsKey(prod))
                                ProdNums.Add(prod, 1);
                            string PrNm = prod;
                            if (prod == "REF") PrNm += "_D";
                            PrNm += ProdNums[prod];
                            ProdNums[prod]++;
                            Sweeps[t].RenameProduct(prod, PrNm);
                            if (prod == "REF")
                                Sweeps[t].ReflectivityProduct = PrNm;
                        }
                    }
                    else        //Extended baseline products
                    {
                        // These products are not renamed. Each name is matched to its base prefix,
                        // and only the shared count goes up.
                        string[] PossProducts = new string[] { "REF", "VEL", "A_VEL", "SW", "2D-VDA" };
                        for (int p = 0; p < prods.Count; p++)
                        {
                            string prod = prods[p];
                            string baseProd = "UNK";
                            for (int i=0; i<PossProducts.Length; i++)
                            {
                                if (prod.StartsWith(PossProducts[i]))
                                {
                                    baseProd = PossProducts[i];
                                    break;
                                }
                            }
                            if (baseProd == "UNK")
                                throw new Exception("Cut product not in possible products list.");
                            if (!ProdNums.ContainsKey(baseProd))
                                ProdNums.Add(baseProd, 1);
                            // Starts at 1 and goes straight to 2, so a later simple-renamed sweep
                            // with the same base name gets suffix 2 or higher.
                            ProdNums[baseProd]++;
                        }
                    }
                }
            }
            else if (Sweeps.Count > 1)
            {
                // Other VCPs: sweep 0 keeps its names, and any later name already seen gets a
                // numeric suffix.
                var baseSwpProds = Sweeps[0].GetProducts().ToList();
                for (int i = 1; i < Sweeps.Count; i++)
                {
                    var curSwpProds = Sweeps[i].GetProducts().ToList();
                    for (int j = 0; j < curSwpProds.Count; j++)
                    {
                        string prod = curSwpProds[j];
                        if (baseSwpProds.Contains(prod))
                        {
                            // k counts the seen names that start with prod. With seen names REF
                            // and VEL, a second REF gets k=2 (REF_2), which is added to the list,
                            // so a third REF gets REF_3.
                            int k = baseSwpProds.Where(x => x.StartsWith(prod)).Count() + 1;
                            string rn = prod + "_" + k;
                            Sweeps[i].RenameProduct(prod, rn);
                            if (Sweeps[i].ReflectivityProduct == prod)
                                Sweeps[i].ReflectivityProduct = rn;
                            baseSwpProds.Add(rn);
                        }
                        else
                        {
                            baseSwpProds.Add(prod);
                        }
                    }
                }
            }
            // Labels are refreshed only after every rename is done.
            foreach (var sw in Sweeps)
                sw.UpdateProductLabels();
        }
        public override string SelectUniqueProduct()
        {
            //Select first item in cut product list by specific order
            List<List<string>> prods = GetProducts();
            // Both lists come from GetProducts, so ProductsAll holds every name twice. This leaves
            // the first match unchanged and only repeats entries.
            List<List<string>> data = GetProducts();
            IEnumerable<string> ProductsAll = new List<string>();
            prods.ForEach(x => ProductsAll = ProductsAll.Concat(x));
            data.ForEach(x => ProductsAll = ProductsAll.Concat(x));
            string reqProd;
            //1) first REF
            //2) first _VEL
            //3) first _RHO
            //4) first _ZDR
            //5) first unprovided
            //6) First in list
            string[] selected = null;
            bool found = false;
            // Matching is by substring, so renamed names such as REF_D1 or REF_2 still match. For
            // example, with products REF, VEL and SW: call 1 returns REF, call 2 returns VEL, and
            // call 3 finds no RHO or NCP and falls back to SW.
            if (Requested == 0)
            {
                selected = ProductsAll.Where(x => x.Contains("REF")).ToArray();
                if (selected.Length > 0)
                {
                    found = true;
                }
                else
                {
                    selected = ProductsAll.Where(x => x.Contains("DBZ")).ToArray();
                    if (selected.Length > 0)
                        found = true;
                    else
                    {
                        selected = ProductsAll.Where(x => x.Contains("DZ")).ToArray();
                        if (selected.Length > 0)
                            found = true;
                    }
                }
            }
            else if (Requested == 1)
            {
                selected = ProductsAll.Where(x => x.Contains("VEL")).ToArray();
                if (selected.Length > 0)
                { 
                    found = true;
                }
                else
                {
                    selected = ProductsAll.Where(x => x.Contains("VE")).ToArray();
                    if (selected.Length > 0)
                        found = true;
                }
            }
            else if (Requested == 2)
            {
                selected = ProductsAll.Where(x => x.Contains("RHO")).ToArray();
                if (selected.Length > 0)
                {
                    found = true;
                }
                else
                {
                    selected = ProductsAll.Where(x => x.Contains("NCP")).ToArray();
                    if (selected.Length > 0)
                        found = true;
                }
            }
            else if (Requested == 3)
            {
                selected = ProductsAll.Where(x => x.Contains("ZDR")).ToArray();
                if (selected.Length > 0)
                {
                    found = true;
                }
                else
                {
                    selected = ProductsAll.Where(x => x.Contains("DM")).ToArray();
                    if (selected.Length > 0)
                        found = true;
                }
            }
            // The first match is returned even if it was returned before, and Requested moves on
            // to the next search.
            if (found)
            {
                Requested++;
                Provided.Add(selected[0]);
                reqProd = selected[0];
            }
            else
            {
                // Used when the current search finds nothing or Requested is 4 or more. It returns
                // the first name not yet returned, and Requested still advances, so a missing
                // category is skipped on the next call.
                List<string> notprov = new List<string>();
                foreach (var pr in ProductsAll)
                    if (!Provided.Contains(pr))
                        notprov.Add(pr);
                // Once every name has been returned, the first name comes back each time and the
                // state no longer changes; a cut with no products makes First throw.
                if (notprov.Count > 0)
                {
                    Requested++;
                    Provided.Add(notprov[0]);
                    reqProd = notprov[0];
                }
                else
                    reqProd = ProductsAll.First();
            }
            return reqProd;
        }
    }
}

/*
 * Groups the grid layers that make up one sweep and answers product queries across all of them.
 * The group's altitude is fixed at construction as the mean of its layers' altitudes. Product
 * lookups go through the layers in list order, and the first match wins. SelectUniqueProduct keeps
 * a counter and a list of the names it has returned, so each call can give a different product:
 * first reflectivity, then velocity, then correlation, then differential reflectivity, and after
 * that any product not yet returned.
 */
using System.Collections.Generic;
using System.Linq;

namespace GURU2.Data {
    public class DataGridLayerGroup : DatasetLayerGroup {
        public int AltitudeIndex = -1;
        public int IndexByAltitude = -1;

        public double Altitude = double.NegativeInfinity;
        public List<DataGridLayer> Layers = new List<DataGridLayer>();
        /// <summary>
        /// Counts how many times SelectUniqueProduct has returned a product. Its value chooses
        /// which product family the next call looks for first.
        /// </summary>
        int Requested = 0;

        /// <summary>
        /// Names that SelectUniqueProduct has already returned. The fallback step reads it to avoid
        /// giving the same name twice.
        /// </summary>
        List<string> Provided = new List<string>();

        /// <summary>
        /// Creates a new sweep from a set of layers
        /// </summary>
        /// <param name="swps">The layers to use</param>
        /// <param name="idx">The sweep number</param>
        /// <param name="angIdx">The index of the angle in the metadata list</param>
        public DataGridLayerGroup(List<DataGridLayer> swps, int idx, int angIdx)
        {
            // The caller's list is stored by reference, so later changes to it change this group
            // as well.
            Layers = swps;
            // Average throws InvalidOperationException on an empty list, so a group must be built
            // from at least one layer.
            Altitude = Layers.Average(x => x.AltitudeMSL);
            Index = idx;
            AltitudeIndex = angIdx;
            Type = LayerGroupType.Sweep;
        }

        public override List<DatasetLayer> GetAllLayers()
        {
            List<DatasetLayer> ls = new List<DatasetLayer>();
            foreach (DataGridLayer gl in Layers)
                ls.Add(gl);
            return ls;
        }

        /// <summary>
        /// Returns null when no layer has the product.
        /// </summary>
        public override DatasetLayer GetLayer(string Product)
        {
            return GetGridLayer(Product);
        }

        public DataGridLayer GetGridLayer(string prod)
        {
            foreach (DataGridLayer dg in Layers)
            {
                // Looks in both the single-channel and the multi-channel product lists, and
                // returns the first layer in list order that matches.
                if (dg.Products.Contains(prod) || dg.MultiChannelProducts.Contains(prod))
                    return dg;
            }
            return null;
        }

        public override List<List<string>> GetProducts()
        {
            // Holds one inner list per layer, in the same order as Layers.
            List<List<string>> prods = new List<List<string>>();
            foreach (DataGridLayer dg in Layers)
            {
                List<string> p = dg.GetProducts();
                prods.Add(p);
            }
            return prods;
        }

        public override List<List<string>> GetRGBProducts()
        {
            List<List<string>> prods = new List<List<string>>();
            foreach (DataGridLayer dg in Layers)
            {
                List<string> p = dg.GetRGBProducts();
                prods.Add(p);
            }
            return prods;
        }

        public override List<List<string>> GetNonDataProducts()
        {
            return new List<List<string>>();
        }

        public override List<string> GetAllProducts()
        {
            // Joins every layer's products into one flat list. Names found in more than one layer
            // stay in the list once for each layer.
            List<string> prods = new List<string>();
            foreach (DataGridLayer dg in Layers)
            {
                List<string> p = dg.GetProducts();
                prods = prods.Concat(p).ToList();
            }
            return prods;
        }

        public override double GetSlice()
        {
            return Altitude;
        }

        public override System.DateTime GetStartTime()
        {
            // Uses the first layer's start time as the group's start time. It throws if Layers is
            // empty.
            return Layers[0].GetStartTime();
        }

        public override string SelectUniqueProduct()
        {
            List<List<string>> All = GetProducts();
            List<List<string>> ARGs = GetProducts();
            // Holds the concatenation of both product lists. The sequence is lazy and is
            // enumerated again by each Where and by the fallback loop.
            IEnumerable<string> ProductsAll = new List<string>();
            All.ForEach(x => { ProductsAll = ProductsAll.Concat(x); });
            ARGs.ForEach(x => { ProductsAll = ProductsAll.Concat(x); });

            // Each stage checks its preferred substrings in order. Matching is by substring, so
            // "VE" also matches "VEL". The counter goes up only when something is returned, so a
            // stage with no match drops to the fallback. For example, with products DBZ, VEL and
            // ZDR, successive calls return DBZ, VEL, then ZDR (through the fallback), then ZDR
            // again at stage 3, and after that DBZ.
            if(Requested == 0)
            {
                //  Try to find a reflectivity
                string[] tmp = ProductsAll.Where(x => x.Contains("REF")).ToArray();
                if (tmp.Length > 0)
                {
                    Requested++;
                    Provided.Add(tmp[0]);
                    return tmp[0];
                }
                else
                {
                    tmp = ProductsAll.Where(x => x.Contains("DBZ")).ToArray();
                    if (tmp.Length > 0)
                    {
                        Requested++;
                        Provided.Add(tmp[0]);
                        return tmp[0];
                    }
                    else
                    {
                        tmp = ProductsAll.Where(x => x.Contains("DZ")).ToArray();
                        if (tmp.Length > 0)
                        {
                            Requested++;
                            Provided.Add(tmp[0]);
                            return tmp[0];
                        }
                    }

                    // Fall through, get some other type next for each layer
                }
            }
            else if(Requested == 1)
            {
                string[] tmp = ProductsAll.Where(x => x.Contains("VEL")).ToArray();
                if (tmp.Length > 0)
                {
                    Requested++;
                    Provided.Add(tmp[0]);
                    return tmp[0];
                }
                else
                {
                    tmp = ProductsAll.Where(x => x.Contains("VE")).ToArray();
                    if (tmp.Length > 0)
                    {
                        Requested++;
                        Provided.Add(tmp[0]);
                        return tmp[0];
                    }
                }
            }
            else if(Requested == 2)
            {
                string[] tmp = ProductsAll.Where(x => x.Contains("RHO")).ToArray();
                if (tmp.Length > 0)
                {
                    Requested++;
                    Provided.Add(tmp[0]);
                    return tmp[0];
                }
                else
                {
                    tmp = ProductsAll.Where(x => x.Contains("NCP")).ToArray();
                    if (tmp.Length > 0)
                    {
                        Requested++;
                        Provided.Add(tmp[0]);
                        return tmp[0];
                    }
                }
            }
            else if(Requested == 3)
            {
                string[] tmp = ProductsAll.Where(x => x.Contains("ZDR")).ToArray();
                if (tmp.Length > 0)
                {
                    Requested++;
                    Provided.Add(tmp[0]);
                    return tmp[0];
                }
                else
                {
                    tmp = ProductsAll.Where(x => x.Contains("DM")).ToArray();
                    if (tmp.Length > 0)
                    {
                        Requested++;
                        Provided.Add(tmp[0]);
                        return tmp[0];
                    }
                }
            }

            // Fallback step: returns the first product not yet given out and records it.
            List<string> zx = new List<string>();
            foreach(string sx in ProductsAll)
                if(!Provided.Contains(sx))
                    zx.Add(sx);
            if(zx.Count > 0)
            {
                Requested++;
                Provided.Add(zx[0]);
                return zx[0];
            }

            // When every product has already been given out, this returns the first one without
            // moving the counter. It throws if there are no products at all.
            return ProductsAll.First();
        }
    }
}

/*
 * Holds a gridded layer whose values are a list of 2-D float grids, one per product, along with
 * grid geometry, radar, altitude and time span. Data[i] belongs to Products[i], so GetProductCode
 * and UpdateExtrema rely on both lists having the same order. Memory totals add the raw grid bytes
 * counted here to the geometry and texture sizes that subclasses report.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace GURU2.Data;

public abstract class DataGridLayer : DatasetLayer
{
    public List<float[,]> Data = null;

    public GridType GridType;

    public Radar RadarInfo;
    public double AltitudeMSL;

    public double OriginLatitude = 0, OriginLongitude = 0;
    public double X_CellSize = 0, Y_CellSize = 0, Z_CellSize = 0;
    public int X_Dimension = 0, Y_Dimension = 0, Z_Dimension = 0;

    public DateTime StartTime;
    public DateTime EndTime;

    /// <summary>
    /// Returns the product's position in Products, which is also its grid's index in Data, or -1
    /// when the name is absent.
    /// </summary>
    public override int GetProductCode(String Product)
    {
        if (Products.Contains(Product))
            return Products.IndexOf(Product);
        else
            return -1;
    }

    /// <summary>
    /// Rebuilds both extrema maps from scratch. Data must be set, and Products must have an entry
    /// for every grid. NaN and negative infinity are skipped, but positive infinity still counts.
    /// </summary>
    public override void UpdateExtrema()
    {
        Minima.Clear();
        Maxima.Clear();
        for (int i = 0; i < Data.Count; i++)
        {
            var FiniteData = from float testValue in Data[i]
                             where !Single.IsNegativeInfinity(testValue) && !Single.IsNaN(testValue)
                             select testValue;
            if (FiniteData.Count() > 0)
            {
                float min = FiniteData.Min();
                float max = FiniteData.Max();

                Minima.Add(Products[i], min);
                Maxima.Add(Products[i], max);
            }
            else
            {
                // A grid with no usable cells gets min +∞ and max −∞, so min > max shows that it
                // has no range.
                Minima.Add(Products[i], float.PositiveInfinity);
                Maxima.Add(Products[i], float.NegativeInfinity);
            }
        }
    }

    public override List<string> GetProducts()
    {
        return Products;
    }

    public abstract override string GetDescription();

    public virtual long GetTotalMemoryUsageBytes()
    {
        return GetDataMemoryUsageBytes() + GetGeometryMemoryUsageBytes() + GetTextureMemoryUsageBytes();
    }

    public abstract long GetTextureMemoryUsageBytes();

    public abstract long GetGeometryMemoryUsageBytes();

    /// <summary>
    /// Four bytes per cell of every product grid.
    /// </summary>
    public virtual long GetDataMemoryUsageBytes()
    {
        // Casting to long before multiplying keeps large grids from overflowing int; a 2000×1000
        // grid gives 8,000,000 bytes.
        return Data == null ? 0 : Data.Sum(x => (long)x.Length * sizeof(float));
    }

    public abstract override void Dispose();
}

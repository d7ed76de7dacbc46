using System;
using System.Collections.Generic;
using System.Linq;

namespace GURU2.Utilities
{
    /// <summary>
    /// Empty input gives NegativeInfinity for StdDev, Median and Variance. It throws for Percentile
    /// and Mode. Spread measures divide by n-1 (sample form), so a single value yields 0/0 = NaN.
    /// </summary>
    public static class Statistics
    {
        #region Methods

        /// <summary>
        /// Standard Deviation of the given collection of double precision values
        /// </summary>
        /// <param name="values">Collection of double values</param>
        /// <returns>Standard deviation</returns>
        public static double StdDev(IEnumerable<double> values)
        {
            // NegativeInfinity marks an empty collection, since a real deviation is never
            // negative.
            double ret = Double.NegativeInfinity;
            if (values.Count() > 0)
            {
                //Compute the Average      
                double avg = values.Average();
                //Perform the Sum of (value-avg)_2_2      
                double sum = values.Sum(d => Math.Pow(d - avg, 2));
                //Put it all together      
                ret = Math.Sqrt((sum) / (values.Count() - 1));
            }
            return ret;
        }

        /// <summary>
        /// Standard Deviation of the given collection of float precision values
        /// </summary>
        /// <param name="values">Collection of float values</param>
        /// <returns>Standard deviation</returns>
        public static double StdDev(IEnumerable<float> values)
        {
            double ret = Double.NegativeInfinity;
            if (values.Count() > 0)
            {
                //Compute the Average      
                double avg = values.Average();
                //Perform the Sum of (value-avg)_2_2      
                double sum = values.Sum(d => Math.Pow(d - avg, 2));
                //Put it all together      
                ret = Math.Sqrt((sum) / (values.Count() - 1));
            }
            return ret;
        }

        /// <summary>
        /// Median of the given collection of double precision values
        /// </summary>
        /// <param name="values">Collection of double values</param>
        /// <returns>Median</returns>
        public static double Median(IEnumerable<double> values)
        {
            if (values.Count() > 0)
            {
                List<double> sortedList = values.OrderBy(x => x).ToList();
                int listSize = (sortedList.Count() / 2);

                // With one or two entries the average is also the median. For example, {3, 5}
                // gives 4.
                if (sortedList.Count() <= 2)
                    return sortedList.Average();
                else if (sortedList.Count() % 2 == 0) // Even number of entries   
                    return ((sortedList[listSize - 1] + sortedList[listSize]) / 2);
                else
                    return sortedList[listSize];
            }
            else
                return Double.NegativeInfinity;
        }

        /// <summary>
        /// Median of the given collection of float precision values
        /// </summary>
        /// <param name="values">Collection of float values</param>
        /// <returns>Median</returns>
        public static double Median(IEnumerable<float> values)
        {
            if (values.Count() > 0)
            {
                List<float> sortedList = values.OrderBy(x => x).ToList();
                int listSize = (sortedList.Count() / 2);

                // For four sorted values {1, 2, 4, 9}, listSize is 2, so the result is (2 + 4) / 2
                // = 3.
                if (sortedList.Count() % 2 == 0) // Even number of entries   
                    return ((sortedList[listSize - 1] + sortedList[listSize]) / 2.0);
                else
                    return sortedList[listSize];
            }
            else
                return Double.NegativeInfinity;
        }

        /// <summary>
        /// The sum runs around the caller's center instead of the mean and is accumulated in float.
        /// </summary>
        public static double Variance(IEnumerable<float> values, float center)
        {
            if (values.Count() == 0)
                return Double.NegativeInfinity;

            float var = 0.0f;
            foreach (float v in values)
                var += (v - center) * (v - center);
            return var / (values.Count() - 1);
        }

        /// <summary>
        /// Ties between equally frequent values resolve by the sort order of the groups. An empty
        /// input throws from First.
        /// </summary>
        public static double Mode(IEnumerable<float> values)
        {
            return values
                .GroupBy(v => v)
                .OrderByDescending(g => g.Count())
                .First()
                .Key;
        }

        /// <summary>
        /// Percentile
        /// </summary>
        /// <param name="values">Collection of float values</param>
        /// <param name="percent">Percent</param>
        /// <returns>Percentile</returns>
        public static double Percentile(IEnumerable<float> values, double percent)
        {
            float idx = 0.0f;
            float ret = float.NegativeInfinity;
            if (values.Count() > 0)
            {
                // Interpolate bettwen the two closest entries
                if (percent < 0.0 || percent > 100.0)
                {
                    // Percent is on a 0 to 100 scale, not 0 to 1.
                    throw new Exception("Error: Unable to calculate percentile");
                }

                List<float> sortedList = values.OrderBy(x => x).ToList();
                // The index runs over 0 to n-1. For example, 25 percent of 5 values gives 0.25 * 4
                // = 1.0.
                idx = (float)((percent / 100.0) * (sortedList.Count() - 1));

                if (idx < 0.0f)
                    ret = sortedList[0];
                else if (idx > (sortedList.Count() - 1))
                    ret = sortedList[sortedList.Count() - 1];
                else
                    ret = sortedList[(int)(Math.Floor(idx))] + (float)(idx - Math.Floor(idx)) * (sortedList[(int)(Math.Ceiling(idx))] - sortedList[(int)(Math.Floor(idx))]);

                return ret;
            }

            throw new Exception("Percentile compute failure.");
        }

        public static double Percentile(IEnumerable<double> values, double percent)
        {
            double idx = 0.0;
            double ret = double.NegativeInfinity;
            if (values.Count() > 0)
            {
                // Interpolate between the two closest entries
                if (percent < 0.0 || percent > 100.0)
                {
                    throw new Exception("Error: Unable to calculate percentile");
                }

                List<double> sortedList = values.OrderBy(x => x).ToList();
                idx = (double)((percent / 100.0) * (sortedList.Count() - 1));

                if (idx < 0.0)
                    ret = sortedList[0];
                else if (idx > (sortedList.Count() - 1))
                    ret = sortedList[sortedList.Count() - 1];
                else
                    ret = sortedList[(int)(Math.Floor(idx))] + (idx - Math.Floor(idx)) * (sortedList[(int)(Math.Ceiling(idx))] - sortedList[(int)(Math.Floor(idx))]);

                return ret;
            }

            throw new Exception("Percentile compute failure.");
        }

        /// <summary>
        /// Complementary error function approximation
        /// </summary>
        /// <param name="x">x variable</param>
        /// <returns>Return the complementary error function of x</returns>
        public static double erf(double x)
        {
            // Numerical approximation of erfc(x)

            double y = 1.0;
            double t;
            double z = Math.Abs(x);
            double exponent;
            if (z == 0.0)
                return y;

            t = 1.0 / (1.0 + 0.5 * z);
            // Polynomial in t fitted for erfc of non-negative z. The sign of x is restored
            // afterwards by the reflection erfc(-x) = 2 - erfc(x).
            exponent = -z * z + -1.26551223 + t * (1.00002368 + t * (0.37409196 + t * (0.09678418 + t * (-0.18628806 + t * (0.27886807 + t * (-1.13520398 + t * (1.48851587 + t * (-0.82215223 + t * 0.17087277))))))));
            y = t * Math.Exp(exponent);
            if (x < 0.0)
                y = 2.0 - y;

            return y;
        }

        /// <summary>
        /// Returns the index of the closest value to the given key
        /// </summary>
        /// <param name="values">Collection of double key values to search</param>
        /// <param name="target">Target key value</param>
        /// <returns></returns>
        public static int GetClosestIndex(this IEnumerable<double> values, double target)
        {
            int ind = -1;
            double err = Double.PositiveInfinity;
            // ElementAt and Count are called on each pass, which makes a non-list sequence
            // quadratic.
            for (int i = 0; i < values.Count(); i++)
            {
                double err2 = Math.Abs(values.ElementAt(i) - target);
                if (err2 < err)
                {
                    ind = i;
                    err = err2;
                }
            }
            return ind;
        }

        /// <summary>
        /// Returns the index of the closest value to the given key
        /// </summary>
        /// <param name="values">Collection of DateTimle key values to search</param>
        /// <param name="target">Target key value</param>
        public static int GetClosestIndex(this IEnumerable<DateTime> values, DateTime target)
        {
            int ind = -1;
            long err = long.MaxValue;
            for (int i = 0; i < values.Count(); i++)
            {
                // Distance is compared in ticks, so values differ at 100 ns resolution.
                long err2 = Math.Abs(values.ElementAt(i).Ticks - target.Ticks);
                if (err2 < err)
                {
                    ind = i;
                    err = err2;
                }
            }
            return ind;
        }

        /// <summary>
        /// Performs a linear spline fit on the given X values
        /// </summary>
        /// <param name="numpts">Number Pts</param>
        /// <param name="x">X data values</param>
        /// <param name="y">Y data values</param>
        /// <param name="numinterpts">Interpolation points </param>
        /// <param name="xinterp">X interpolants</param>
        /// <param name="yinterp">Y interpolants</param>
        public static void EvaluateLinearSpline(int numpts, int[] x, float[] y,
        int numinterpts, int[] xinterp, out float[] yinterp)
        {
            int i = 0;
            int f = 0;
            float[] yi = new float[numinterpts];

            for (f = 0; f < numinterpts; f++)
            {
                // The search starts at the last segment and walks down to the first segment whose
                // start is at or below xinterp. For x = {0, 10, 20} and xinterp 5, it stops at i =
                // 0.
                i = numpts - 2; // Do bracketed spline first
                while ((i > 0) && ((xinterp[f] - x[i]) < 0))
                {
                    i--;
                }

                // Integer x differences are promoted to float only by the float y slope, so
                // repeated x values divide by zero.
                yi[f] = y[i] + (xinterp[f] - x[i]) * ((y[i + 1] - y[i]) / (x[i + 1] - x[i]));
            }
            yinterp = yi;
        }

        /// <summary>
        /// Covariance of two collections of same size
        /// </summary>
        /// <param name="X">X data values</param>
        /// <param name="Y">Y data values</param>
        /// <returns>Covariance value</returns>
        public static double Covariance(IEnumerable<double> X, IEnumerable<double> Y)
        {
            if (X.Count() != Y.Count())
                throw (new Exception("Bad counts"));

            double avgX = X.Average();
            double avgY = Y.Average();

            double cov = 0.0;
            for (int i = 0; i < X.Count(); i++)
            {
                cov += (X.ElementAt(i) - avgX) * (Y.ElementAt(i) - avgY);
            }
            // This is the sample covariance, divided by n-1.
            cov /= (X.Count() - 1);

            return cov;
        }

        /// <summary>
        /// Angular Covariance for two collections of same size
        /// </summary>
        /// <param name="X">X data values</param>
        /// <param name="Y">Y data values</param>
        /// <returns>Angular covariance value</returns>
        public static double AngularCovariance(IEnumerable<double> X, IEnumerable<double> Y)
        {
            if (X.Count() != Y.Count())
                throw (new Exception("Bad counts"));

            List<double> xsin = new List<double>();
            List<double> xcos = new List<double>();
            List<double> ysin = new List<double>();
            List<double> ycos = new List<double>();
            for (int i = 0; i < X.Count(); i++)
            {
                xsin.Add(Math.Sin(X.ElementAt(i)));
                ysin.Add(Math.Sin(Y.ElementAt(i)));
                xcos.Add(Math.Cos(X.ElementAt(i)));
                ycos.Add(Math.Cos(Y.ElementAt(i)));
            }
            double avgsXsin = xsin.Average();
            double avgsXcos = xcos.Average();
            double avgsYsin = ysin.Average();
            double avgsYcos = ycos.Average();
            double avgX = X.Average();
            double avgY = Y.Average();

            double cov = 0.0;
            for (int i = 0; i < X.Count(); i++)
            {
                cov += (xsin.ElementAt(i) - avgsXsin) * (xcos.ElementAt(i) - avgsXcos) *
                        (ysin.ElementAt(i) - avgsYsin) * (ycos.ElementAt(i) - avgsYcos);
            }
            cov /= (X.Count() - 1);

            return cov;
        }

        #endregion

    }
}

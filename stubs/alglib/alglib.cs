// Stand-in for ALGLIB: scattered-data interpolation in nx dimensions.
// idwint: modified Shepard interpolation. Each point carries a nodal function (d = 0 its value, d = 1 a
// plane, d = 2 a quadric through it, fitted by least squares to its nq nearest points); a query blends
// the nodal functions of its nw nearest points with weights ((R - r) / (R r))^2, R being 1.5 times the
// farthest of them.
// rbf: a least-squares linear trend plus kernel layers fitted to what is left: by default one layer of
// the kernel r (exact interpolation); with rbfsetalgomultilayer, Gaussian layers of radius rbase,
// rbase/2, ... each fitted (with a small ridge) to the residual of the layers before.
using System;
using System.Collections.Generic;

public partial class alglib
{
    public class idwint
    {
        public class idwinterpolant
        {
            internal double[,] xy;
            internal int n, nx, d, nw;
            internal double[][] coef;
        }

        public static void idwbuildmodifiedshepard(double[,] xy, int n, int nx, int d, int nq, int nw, idwinterpolant z)
        {
            z.xy = xy; z.n = n; z.nx = nx; z.d = d; z.nw = Math.Max(1, nw);
            z.coef = new double[n][];
            for (int i = 0; i < n; i++)
            {
                var p = Row(xy, i, nx);
                var near = Nearest(xy, n, nx, p, nq, i);
                int m = Terms(nx, d).Count;
                double[,] a = new double[m, m + 1];
                foreach (int j in near)
                {
                    var t = Basis(Diff(Row(xy, j, nx), p), d);
                    for (int r = 0; r < m; r++)
                    {
                        for (int c = 0; c < m; c++) a[r, c] += t[r] * t[c];
                        a[r, m] += t[r] * (xy[j, nx] - xy[i, nx]);
                    }
                }
                z.coef[i] = near.Count >= m ? Solve(a, m) : new double[m];
            }
        }

        public static double idwcalc(idwinterpolant z, double[] x)
        {
            var near = Nearest(z.xy, z.n, z.nx, x, z.nw, -1);
            double rmax = 0;
            foreach (int j in near) rmax = Math.Max(rmax, Dist(Row(z.xy, j, z.nx), x));
            double big = 1.5 * rmax, sw = 0, sv = 0;
            foreach (int j in near)
            {
                var p = Row(z.xy, j, z.nx);
                double q = z.xy[j, z.nx], r = Dist(p, x);
                var t = Basis(Diff(x, p), z.d);
                for (int k = 0; k < t.Length; k++) q += z.coef[j][k] * t[k];
                if (r == 0) return q;
                double w = (big - r) / (big * r);
                sw += w * w; sv += w * w * q;
            }
            return sv / sw;
        }

        static List<int[]> Terms(int nx, int d)
        {
            var terms = new List<int[]>();
            if (d >= 1) for (int a = 0; a < nx; a++) terms.Add(new[] { a });
            if (d >= 2) for (int a = 0; a < nx; a++) for (int b = a; b < nx; b++) terms.Add(new[] { a, b });
            return terms;
        }

        static double[] Basis(double[] dx, int d)
        {
            var terms = Terms(dx.Length, d);
            var t = new double[terms.Count];
            for (int k = 0; k < t.Length; k++) { t[k] = 1; foreach (int a in terms[k]) t[k] *= dx[a]; }
            return t;
        }
    }

    public class rbfmodel
    {
        internal int nx;
        internal double rbase;
        internal int nlayers;
        internal double[][] pts;
        internal double[] z;
        internal int n;
        internal double[] trend;
        internal List<double> radii = new List<double>();
        internal List<double[]> weights = new List<double[]>();
    }

    /// <summary>
    /// The report has no fields in this stub, unlike ALGLIB's rbfreport, which among others reports
    /// a termination type.
    /// </summary>
    public class rbfreport
    {
    }

    /// <summary>
    /// The ny argument is ignored: this stub always keeps one output value per point, while ALGLIB
    /// builds models with ny outputs.
    /// </summary>
    public static void rbfcreate(int nx, int ny, out rbfmodel s)
    {
        s = new rbfmodel { nx = nx };
    }

    public static void rbfsetalgomultilayer(rbfmodel s, double rbase, int nlayers)
    {
        s.rbase = rbase; s.nlayers = nlayers;
    }

    public static void rbfsetpoints(rbfmodel s, double[,] xy, int n)
    {
        s.n = n;
        s.pts = new double[n][];
        s.z = new double[n];
        for (int i = 0; i < n; i++) { s.pts[i] = Row(xy, i, s.nx); s.z[i] = xy[i, s.nx]; }
    }

    public static void rbfbuildmodel(rbfmodel s, out rbfreport rep)
    {
        int n = s.n, nx = s.nx;
        double[,] a = new double[nx + 1, nx + 2];
        for (int i = 0; i < n; i++)
        {
            var t = Trend(s, s.pts[i]);
            for (int r = 0; r <= nx; r++)
            {
                for (int c = 0; c <= nx; c++) a[r, c] += t[r] * t[c];
                a[r, nx + 1] += t[r] * s.z[i];
            }
        }
        s.trend = Solve(a, nx + 1);
        double[] res = new double[n];
        for (int i = 0; i < n; i++) res[i] = s.z[i] - Dot(s.trend, Trend(s, s.pts[i]));
        s.radii.Clear(); s.weights.Clear();
        if (s.nlayers > 0) for (int l = 0; l < s.nlayers; l++) s.radii.Add(s.rbase / Math.Pow(2, l));
        else s.radii.Add(0);
        foreach (double radius in s.radii)
        {
            double[,] m = new double[n, n + 1];
            for (int i = 0; i < n; i++)
            {
                for (int j = 0; j < n; j++) m[i, j] = Kernel(Dist(s.pts[i], s.pts[j]), radius);
                if (radius > 0) m[i, i] += 1e-3;
                m[i, n] = res[i];
            }
            double[] w = Solve(m, n);
            s.weights.Add(w);
            for (int i = 0; i < n; i++)
                for (int j = 0; j < n; j++) res[i] -= w[j] * Kernel(Dist(s.pts[i], s.pts[j]), radius);
        }
        rep = new rbfreport();
    }

    public static double rbfcalc2(rbfmodel s, double x0, double x1)
    {
        return Calc(s, new[] { x0, x1 });
    }

    public static double rbfcalc3(rbfmodel s, double x0, double x1, double x2)
    {
        return Calc(s, new[] { x0, x1, x2 });
    }

    static double Calc(rbfmodel s, double[] x)
    {
        double v = Dot(s.trend, Trend(s, x));
        for (int l = 0; l < s.radii.Count; l++)
            for (int j = 0; j < s.n; j++) v += s.weights[l][j] * Kernel(Dist(s.pts[j], x), s.radii[l]);
        return v;
    }

    static double Kernel(double r, double radius)
    {
        return radius > 0 ? Math.Exp(-(r / radius) * (r / radius)) : r;
    }

    /// <summary>1 and the coordinates relative to the first point (which keeps the fit well scaled).</summary>
    static double[] Trend(rbfmodel s, double[] x)
    {
        var t = new double[x.Length + 1];
        t[0] = 1;
        for (int k = 0; k < x.Length; k++) t[k + 1] = s.n > 0 ? x[k] - s.pts[0][k] : x[k];
        return t;
    }

    static double Dot(double[] a, double[] b)
    {
        double s = 0;
        for (int k = 0; k < a.Length; k++) s += a[k] * b[k];
        return s;
    }

    static double[] Row(double[,] xy, int i, int nx)
    {
        var p = new double[nx];
        for (int k = 0; k < nx; k++) p[k] = xy[i, k];
        return p;
    }

    static double[] Diff(double[] a, double[] b)
    {
        var d = new double[a.Length];
        for (int k = 0; k < a.Length; k++) d[k] = a[k] - b[k];
        return d;
    }

    static double Dist(double[] a, double[] b)
    {
        double s = 0;
        for (int k = 0; k < a.Length; k++) s += (a[k] - b[k]) * (a[k] - b[k]);
        return Math.Sqrt(s);
    }

    /// <summary>The indices of the (at most) k points nearest to p (by squared distance), leaving out index skip.</summary>
    static List<int> Nearest(double[,] xy, int n, int nx, double[] p, int k, int skip)
    {
        var idx = new List<int>();
        var dist = new List<double>();
        if (k <= 0) return idx;
        for (int i = 0; i < n; i++)
        {
            if (i == skip) continue;
            double d = 0;
            for (int c = 0; c < nx; c++) d += (xy[i, c] - p[c]) * (xy[i, c] - p[c]);
            if (idx.Count == k && d >= dist[k - 1]) continue;
            int at = dist.BinarySearch(d);
            if (at < 0) at = ~at;
            idx.Insert(at, i); dist.Insert(at, d);
            if (idx.Count > k) { idx.RemoveAt(k); dist.RemoveAt(k); }
        }
        return idx;
    }

    /// <summary>Solves the m x m system held in a[, 0..m-1] with right-hand side a[, m] by Gaussian
    /// elimination with partial pivoting; an unknown without a pivot is 0.</summary>
    static double[] Solve(double[,] a, int m)
    {
        double eps = 0;
        for (int r = 0; r < m; r++) for (int c = 0; c < m; c++) eps = Math.Max(eps, Math.Abs(a[r, c]) * 1e-13);
        for (int c = 0; c < m; c++)
        {
            int p = c;
            for (int r = c + 1; r < m; r++) if (Math.Abs(a[r, c]) > Math.Abs(a[p, c])) p = r;
            if (Math.Abs(a[p, c]) <= eps) continue;
            for (int k = c; k <= m; k++) { double t = a[c, k]; a[c, k] = a[p, k]; a[p, k] = t; }
            for (int r = c + 1; r < m; r++)
            {
                double f = a[r, c] / a[c, c];
                if (f != 0) for (int k = c; k <= m; k++) a[r, k] -= f * a[c, k];
            }
        }
        var x = new double[m];
        for (int r = m - 1; r >= 0; r--)
        {
            if (Math.Abs(a[r, r]) <= eps) continue;
            double s = a[r, m];
            for (int k = r + 1; k < m; k++) s -= a[r, k] * x[k];
            x[r] = s / a[r, r];
        }
        return x;
    }
}

/*
 * Builds and draws the two lobes of a dual-Doppler region for a pair of deployed radars. The
 * constructor fixes the pair's order, label and fill color. GenerateGeometry must run before
 * anything shows: it computes the lobe boundaries on the WGS84 ellipsoid and stores them as four
 * GPU geometries in the outline and fill fields. The static DrawOverlay walks Deployment.Duals and
 * draws each region's two outlines as a black line under a narrower white one. ToString writes the
 * pair by radar name, which FromString2 reads back; FromString reads the pair by sequence number
 * instead.
 */
using GURU2.Data;
using GURU2.Rendering;
using GURU2.Utilities;
using Gavaghan.Geodesy;
using SlimDX.Direct3D11;
using System;
using System.Collections.Generic;
using System.Linq;

namespace GURU2.Operations
{
    /// <summary>
    /// A radar pair plus the boundary of the area where, in a flat approximation, the two beams
    /// cross at between App.DualDoppler_BeamCrossingAngle and 180 degrees minus that angle.
    /// </summary>
    public class DualDopplerRegion : DeployedInstrument
    {

        /// <summary>
        /// Held in ascending name order, so RadarA is the radar whose name sorts first;
        /// GenerateGeometry measures every search azimuth from RadarA.
        /// </summary>
        public DeployedRadar RadarA;
        public DeployedRadar RadarB;

        /// <summary>
        /// Null until GenerateGeometry succeeds, and it stays null when the radars are more than
        /// 300 km apart. Each outline shares its vertices with the matching fill and differs only
        /// in index buffer and topology.
        /// </summary>
        public GISGeometry RightOutline;
        public GISGeometry RightFill;
        public GISGeometry LeftOutline;
        public GISGeometry LeftFill;

        /// <summary>
        /// Built from the two names in sorted order, so radars X and Y passed in either order both
        /// give "X / Y".
        /// </summary>
        public string Name = "";

        /// <summary>
        /// Color components in the range 0..1; the constructor overwrites all three in both
        /// branches.
        /// </summary>
        public float FillR = 1;
        public float FillG = 1;
        public float FillB = 1;

        /// <summary>
        /// Throws if either radar is null or has a null name, because sorting and the prefix checks
        /// read Name; the FromString methods turn that into a null result.
        /// </summary>
        public DualDopplerRegion(DeployedRadar A, DeployedRadar B)
        {
            // Order A and B alphabetically by name
            List<DeployedRadar> radars = new List<DeployedRadar>();
            radars.Add(A);
            radars.Add(B);
            // OrderBy is stable, so two radars with equal names keep the argument order A then B.
            radars = radars.OrderBy(x => x.Name).ToList();

            RadarA = radars[0];
            RadarB = radars[1];

            Name = RadarA.Name + " / " + RadarB.Name;

            // The blue-leaning fill is used only when both names start with one of the three
            // listed prefixes; any other pair, including one where only one radar matches, gets
            // the orange-leaning fill.
            if ((RadarA.Name.StartsWith("COW1") || RadarA.Name.StartsWith("SR1") || RadarA.Name.StartsWith("SR2")) &&
                (RadarB.Name.StartsWith("COW1") || RadarB.Name.StartsWith("SR1") || RadarB.Name.StartsWith("SR2")))
            {
                FillR = 0.1f;
                FillG = 0.7f;
                FillB = 1;
            }
            else
            {
                FillR = 1;
                FillG = 0.7f;
                FillB = 0.1f;
            }
        }

        /// <summary>
        /// Does nothing when the surface or its viewport is missing, or when the selected layer is
        /// neither GeoPPI nor GeoGrid.
        /// </summary>
        public static void DrawOverlay(RenderSurface RenderSurface)
        {
            if (RenderSurface == null) return;
            if (RenderSurface.viewport == null) return;

            var binding = RenderSurface.dataBinding;
            DatasetLayer visibleLayer = null;
            if (binding != null) visibleLayer = binding.GetSelectedDatasetLayer(RenderSurface.Product);
            // With no data binding or no selected layer, the overlay still draws, because the type
            // defaults to GeoPPI.
            var type = DatasetLayerType.GeoPPI;
            if (visibleLayer != null) type = visibleLayer.Type;

            if (type == DatasetLayerType.GeoPPI || type == DatasetLayerType.GeoGrid)
            {
                for (int i = 0; i < Deployment.Duals.Count; i++)
                {
                    DualDopplerRegion dual = Deployment.Duals[i];

                    // Shader state shared by both outlines of this region, set once per region
                    // before its passes.
                    Renderer.SHP_DisableMembership.Set(1f);
                    Renderer.SHP_FilterVisibility.Set(0f);
                    Renderer.SHP_DrawDepth.Set(0.2f);
                    Renderer.SHP_SelectedIndex.Set(-1);

                    // Only outlines are drawn here; a null entry (geometry never generated, or the
                    // region is over 300 km) is skipped.
                    var OutlineGeometries = new GISGeometry[] { dual.RightOutline, dual.LeftOutline };
                    for (int pass = 0; pass < OutlineGeometries.Length; pass++)
                    {
                        GISGeometry geometry = OutlineGeometries[pass];
                        if (geometry != null)
                        {
                            // Binds this geometry's own topology and buffers, because the right
                            // and left outlines carry separate vertex and index buffers.
                            Renderer.device.ImmediateContext.InputAssembler.InputLayout = Renderer.SHP_InputLayout;
                            Renderer.device.ImmediateContext.InputAssembler.PrimitiveTopology = geometry.PrimitiveTopology;
                            Renderer.device.ImmediateContext.InputAssembler.SetVertexBuffers(0, new VertexBufferBinding(geometry.VertexBuffer, geometry.VertexSize, 0));
                            Renderer.device.ImmediateContext.InputAssembler.SetIndexBuffer(geometry.IndexBuffer, geometry.IndexBufferFormat, 0);

                            Renderer.SHP_A.Set(1f);
                            Renderer.SHP_R.Set(0f);
                            Renderer.SHP_G.Set(0f);
                            Renderer.SHP_B.Set(0f);
                            // The half width is a fraction of the render texture: 3.5 pixels over
                            // the texture size, scaled by DPI. For a 1000-pixel-wide texture at
                            // DPIScale 1.5 this is 3.5 / 1000 * 1.5 = 0.00525.
                            Renderer.SHP_XHalfLineWidth.Set(3.5f / RenderSurface.control.RenderEngine.TextureWidth * (float)Renderer.DPIScale);
                            Renderer.SHP_YHalfLineWidth.Set(3.5f / RenderSurface.control.RenderEngine.TextureHeight * (float)Renderer.DPIScale);
                            // Each line primitive takes two indices, so the index count is twice
                            // the primitive count; for the 2000-segment ring built by
                            // GenerateGeometry that is 4000.
                            Renderer.ExecuteTechniqueIndexed(Renderer.SHP_RenderLines, geometry.PrimitiveCount * 2);
                            // The second pass redraws the same lines in white at a 1.5 px half
                            // width over the 3.5 px black pass, leaving a black border about 2 px
                            // wide on each side.
                            Renderer.SHP_A.Set(1f);
                            Renderer.SHP_R.Set(1f);
                            Renderer.SHP_G.Set(1f);
                            Renderer.SHP_B.Set(1f);
                            Renderer.SHP_XHalfLineWidth.Set(1.5f / RenderSurface.control.RenderEngine.TextureWidth * (float)Renderer.DPIScale);
                            Renderer.SHP_YHalfLineWidth.Set(1.5f / RenderSurface.control.RenderEngine.TextureHeight * (float)Renderer.DPIScale);
                            Renderer.ExecuteTechniqueIndexed(Renderer.SHP_RenderLines, geometry.PrimitiveCount * 2);
                        }
                    }
                }
            }
        
        }

        /// <summary>
        /// Writes the DUAL2 tag followed by both names in sorted order, each with a trailing comma,
        /// e.g. "DUAL2,X,Y,".
        /// </summary>
        public override string ToString()
        {
            string Text = "DUAL2,";
            Text += RadarA.Name + ",";
            Text += RadarB.Name + ",";

            return Text;
        }

        /// <summary>
        /// Element 0 holds the tag and is skipped; elements 1 and 2 are radar sequence numbers. A
        /// missing element, a non-integer value or a constructor failure yields null instead of an
        /// exception.
        /// </summary>
        public static DualDopplerRegion FromString(string[] Elements)
        {
            try
            {
                int Index = 1;

                DeployedRadar A = DeployedRadar.GetBySequenceNumber(Convert.ToInt32(Elements[Index++]));
                DeployedRadar B = DeployedRadar.GetBySequenceNumber(Convert.ToInt32(Elements[Index++]));
                return new DualDopplerRegion(A, B);
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Reads back the ToString format: elements 1 and 2 are radar names looked up with
        /// GetByName, and any exception, including the constructor's on a null radar, gives null.
        /// </summary>
        public static DualDopplerRegion FromString2(string[] Elements)
        {
            try
            {
                int Index = 1;

                DeployedRadar A = DeployedRadar.GetByName(Elements[Index++]);
                DeployedRadar B = DeployedRadar.GetByName(Elements[Index++]);
                return new DualDopplerRegion(A, B);
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Rebuilds the four lobe geometries from the current radar positions and the beam crossing
        /// angle. It finds four points on the perpendicular bisector of the baseline by a
        /// step-and-halve search, derives the centers of two circles through both radars, samples
        /// arcs of those circles into two closed rings of 2000 points, and swaps the new GPU
        /// geometry in before disposing the old.
        /// </summary>
        public void GenerateGeometry()
        {
            // Get beam crossing angle
            double angle = App.DualDoppler_BeamCrossingAngle;

            // Prepare tools
            GeodeticCalculator calc = new GeodeticCalculator();
            // a is RadarA and is the vertex of every azimuth measured in the searches below.
            GlobalCoordinates a = new GlobalCoordinates(RadarA.Latitude, RadarA.Longitude);
            GlobalCoordinates b = new GlobalCoordinates(RadarB.Latitude, RadarB.Longitude);
            GeodeticCurve curve = calc.CalculateGeodeticCurve(Ellipsoid.WGS84, a, b);
            // Reached by travelling half the ellipsoidal distance from A along the forward
            // azimuth; the four searches walk away from this point at right angles to that
            // azimuth.
            GlobalCoordinates midpoint = calc.CalculateEndingGlobalCoordinates(Ellipsoid.WGS84, a, curve.Azimuth, curve.EllipsoidalDistance / 2);

            // Returning here leaves any earlier geometry in the fields untouched.
            if (curve.EllipsoidalDistance > 300000) return; // region too large

            // Generate 2 extreme points representing the radars A and B
            GlobalCoordinates top;
            GlobalCoordinates bottom;
            GlobalCoordinates right;
            // left is the test point of all four searches, so top, right and bottom copy it out
            // before the next search reassigns it, and the fourth search leaves its result in it.
            GlobalCoordinates left = new GlobalCoordinates();

            int loopcount = 0;
            double prevseparation = double.PositiveInfinity;

            // Generate 4 corners that represent the outline of the dual doppler lobe
            {
                // Find top
                double span = 10000;
                double direction = 1;
                double prevdirection = direction;
                double distance = 0;
                // Seen from A, the target lies angle/2 to the left of the baseline, on the same
                // side as the -90 search. On the bisector the triangle is isosceles, so in a flat
                // approximation this point sees A and B 180 - angle degrees apart, e.g. 150 for an
                // angle of 30.
                double targetazimuth = AngleMath.BoundAngle(curve.Azimuth.Degrees - angle / 2.0);
                // Walks outward in steps of span metres while the error shrinks; each time the
                // error grows, the walk reverses and span halves. Span goes 10000, 5000, and so
                // on, and the loop ends after the 14th halving at about 0.61 m.
                while (span >= 1)
                {
                    // Get next test point
                    left = calc.CalculateEndingGlobalCoordinates(Ellipsoid.WGS84, midpoint, curve.Azimuth.Degrees - 90, distance);

                    // Calculate the azimuth towards this point
                    double azimuth = calc.CalculateGeodeticCurve(Ellipsoid.WGS84, a, left).Azimuth.Degrees;

                    // Check to see if this azimuth is better than the previous
                    double separation = AngleMath.GetAzimuthalSeparation(azimuth, targetazimuth);
                    // A larger separation means the last step passed the target, so the walk turns
                    // back.
                    if (separation > prevseparation)
                    {
                        direction *= -1;
                    }

                    // if the direction changed during the last iteration, shrink our search space
                    if (direction != prevdirection)
                    {
                        span /= 2;
                    }

                    // Step outward for another iteration
                    distance += span * direction;

                    loopcount++;

                    prevdirection = direction;
                    prevseparation = separation;
                }
                top = new GlobalCoordinates(left.Latitude.Degrees, left.Longitude.Degrees);
            }
            {
                // Find right
                double span = 10000;
                double direction = 1;
                double prevdirection = direction;
                double distance = 0;
                // The target lies 90 - angle/2 degrees right of the baseline, searched on the +90
                // side, so the point sees the radars angle degrees apart (e.g. 30): the far edge
                // of that side's lobe.
                double targetazimuth = AngleMath.BoundAngle(curve.Azimuth.Degrees + (90 - angle / 2.0));
                while (span >= 1)
                {
                    // Get next test point
                    left = calc.CalculateEndingGlobalCoordinates(Ellipsoid.WGS84, midpoint, curve.Azimuth.Degrees + 90, distance);

                    // Calculate the azimuth towards this point
                    double azimuth = calc.CalculateGeodeticCurve(Ellipsoid.WGS84, a, left).Azimuth.Degrees;

                    // Check to see if this azimuth is better than the previous
                    double separation = AngleMath.GetAzimuthalSeparation(azimuth, targetazimuth);
                    if (separation > prevseparation)
                    {
                        direction *= -1;
                    }

                    // if the direction changed during the last iteration, shrink our search space
                    if (direction != prevdirection)
                    {
                        span /= 2;
                    }

                    // Step outward for another iteration
                    distance += span * direction;

                    loopcount++;

                    prevdirection = direction;
                    prevseparation = separation;
                }
                right = new GlobalCoordinates(left.Latitude.Degrees, left.Longitude.Degrees);
            }
            {
                // Find bottom
                double span = 10000;
                double direction = 1;
                double prevdirection = direction;
                double distance = 0;
                // Mirrors the top search on the +90 side: the nearer point, where the radars
                // appear 180 - angle degrees apart.
                double targetazimuth = AngleMath.BoundAngle(curve.Azimuth.Degrees + angle / 2.0);
                while (span >= 1)
                {
                    // Get next test point
                    left = calc.CalculateEndingGlobalCoordinates(Ellipsoid.WGS84, midpoint, curve.Azimuth.Degrees + 90, distance);

                    // Calculate the azimuth towards this point
                    double azimuth = calc.CalculateGeodeticCurve(Ellipsoid.WGS84, a, left).Azimuth.Degrees;

                    // Check to see if this azimuth is better than the previous
                    double separation = AngleMath.GetAzimuthalSeparation(azimuth, targetazimuth);
                    if (separation > prevseparation)
                    {
                        direction *= -1;
                    }

                    // if the direction changed during the last iteration, shrink our search space
                    if (direction != prevdirection)
                    {
                        span /= 2;
                    }

                    // Step outward for another iteration
                    distance += span * direction;

                    loopcount++;

                    prevdirection = direction;
                    prevseparation = separation;
                }
                bottom = new GlobalCoordinates(left.Latitude.Degrees, left.Longitude.Degrees);
            }
            {
                // Find left
                double span = 10000;
                double direction = 1;
                double prevdirection = direction;
                double distance = 0;
                // Mirrors the right search on the -90 side: the far point, where the radars appear
                // angle degrees apart.
                double targetazimuth = AngleMath.BoundAngle(curve.Azimuth.Degrees - (90 - angle / 2.0));
                while (span >= 1)
                {
                    // Get next test point
                    left = calc.CalculateEndingGlobalCoordinates(Ellipsoid.WGS84, midpoint, curve.Azimuth.Degrees - 90, distance);

                    // Calculate the azimuth towards this point
                    double azimuth = calc.CalculateGeodeticCurve(Ellipsoid.WGS84, a, left).Azimuth.Degrees;

                    // Check to see if this azimuth is better than the previous
                    double separation = AngleMath.GetAzimuthalSeparation(azimuth, targetazimuth);
                    if (separation > prevseparation)
                    {
                        direction *= -1;
                    }

                    // if the direction changed during the last iteration, shrink our search space
                    if (direction != prevdirection)
                    {
                        span /= 2;
                    }

                    // Step outward for another iteration
                    distance += span * direction;

                    loopcount++;

                    prevdirection = direction;
                    prevseparation = separation;
                }
                left = new GlobalCoordinates(left.Latitude.Degrees, left.Longitude.Degrees);
            }

            // Find full distances
            double fulldistance1 = calc.CalculateGeodeticCurve(Ellipsoid.WGS84, top, right).EllipsoidalDistance / 2;
            // From A, the target azimuths of top and right differ by exactly 90 degrees, so in a
            // flat approximation A, and by symmetry B, lie on the circle with top-right as its
            // diameter. Moving half that diameter from top toward the +90 side lands on its
            // center, and every point on the arc through right sees the baseline at the crossing
            // angle.
            GlobalCoordinates top_edge = calc.CalculateEndingGlobalCoordinates(Ellipsoid.WGS84, top, curve.Azimuth.Degrees + 90, fulldistance1);

            double fulldistance2 = calc.CalculateGeodeticCurve(Ellipsoid.WGS84, left, bottom).EllipsoidalDistance / 2;
            // The same construction for left and bottom, measured from bottom toward the -90 side,
            // gives the center of the second circle through both radars.
            GlobalCoordinates left_edge = calc.CalculateEndingGlobalCoordinates(Ellipsoid.WGS84, bottom, curve.Azimuth.Degrees - 90, fulldistance2);

            // Generate sampling points

            GeodeticCurve cr2 = calc.CalculateGeodeticCurve(Ellipsoid.WGS84, top_edge, b);
            // Distance and azimuth from the first center to each radar; on the ellipsoid the two
            // distances differ slightly.
            GeodeticCurve cr = calc.CalculateGeodeticCurve(Ellipsoid.WGS84, top_edge, a);

            // The angular sweep seen from the center, from B's direction to A's, in the clockwise
            // sense that AngleMath computes.
            double crs = AngleMath.GetClockwiseAzimuthalSeparation(cr2.Azimuth.Degrees, cr.Azimuth.Degrees);

            // collect lines
            int steps = 1000;
            double step_az = crs / steps;
            double curraz = cr2.Azimuth.Degrees + step_az;
            // The radius moves linearly from the distance to B to the distance to A, so the
            // samples run smoothly into both radars. Sample i (1..999) uses azimuth B + i *
            // step_az and radius distB + i * step_dist.
            double step_dist = (cr.EllipsoidalDistance - cr2.EllipsoidalDistance) / steps;

            List<double> lat1 = new List<double>();
            List<double> lon1 = new List<double>();

            // collect points
            lon1.Insert(0, b.Longitude.Degrees);
            // Points are inserted at the front, so after the A insert below the list reads A, then
            // samples from near A back to near B, then B: 1001 points.
            lat1.Insert(0, b.Latitude.Degrees);
            for (int i = 1; i < steps; i++)
            {
                GlobalCoordinates ccc = calc.CalculateEndingGlobalCoordinates(Ellipsoid.WGS84, top_edge, curraz, cr2.EllipsoidalDistance + (step_dist * i));
                lon1.Insert(0, ccc.Longitude.Degrees);
                lat1.Insert(0, ccc.Latitude.Degrees);
                curraz += step_az;
            }
            lon1.Insert(0, a.Longitude.Degrees);
            lat1.Insert(0, a.Latitude.Degrees);


            cr2 = calc.CalculateGeodeticCurve(Ellipsoid.WGS84, left_edge, b);
            cr = calc.CalculateGeodeticCurve(Ellipsoid.WGS84, left_edge, a);

            crs = AngleMath.GetClockwiseAzimuthalSeparation(cr2.Azimuth.Degrees, cr.Azimuth.Degrees);

            // collect lines
            steps = 1000;
            step_az = crs / steps;
            curraz = cr2.Azimuth.Degrees + step_az;
            step_dist = (cr.EllipsoidalDistance - cr2.EllipsoidalDistance) / steps;

            // collect points
            for (int i = 1; i < steps; i++)
            {
                GlobalCoordinates ccc = calc.CalculateEndingGlobalCoordinates(Ellipsoid.WGS84, left_edge, curraz, cr2.EllipsoidalDistance + (step_dist * i));
                // The second arc is appended in sweep order, from near B to near A, so the ring
                // continues from B back toward A and lat1 ends with exactly 2000 points, matching
                // steps * 2.
                lon1.Add(ccc.Longitude.Degrees);
                lat1.Add(ccc.Latitude.Degrees);
                curraz += step_az;
            }

            // Do same with other two edges

            List<double> lat2 = new List<double>();
            // The second ring uses the same two circles with the opposite sweep (A's direction to
            // B's), taking the complementary arc of each, which gives the lobe on the other side
            // of the baseline.
            List<double> lon2 = new List<double>();

            cr2 = calc.CalculateGeodeticCurve(Ellipsoid.WGS84, left_edge, b);
            cr = calc.CalculateGeodeticCurve(Ellipsoid.WGS84, left_edge, a);

            crs = AngleMath.GetClockwiseAzimuthalSeparation(cr.Azimuth.Degrees, cr2.Azimuth.Degrees);

            // collect lines
            steps = 1000;
            step_az = crs / steps;
            curraz = cr.Azimuth.Degrees + step_az;
            step_dist = (cr2.EllipsoidalDistance - cr.EllipsoidalDistance) / steps;

            // collect points
            lon2.Insert(0, a.Longitude.Degrees);
            lat2.Insert(0, a.Latitude.Degrees);
            for (int i = 1; i < steps; i++)
            {
                GlobalCoordinates ccc = calc.CalculateEndingGlobalCoordinates(Ellipsoid.WGS84, left_edge, curraz, cr.EllipsoidalDistance + (step_dist * i));
                lon2.Insert(0, ccc.Longitude.Degrees);
                lat2.Insert(0, ccc.Latitude.Degrees);
                curraz += step_az;
            }
            // The front inserts leave lat2 as B, samples from near B to near A, then A; the
            // appended arc then runs from near A toward B, again 2000 points in total.
            lon2.Insert(0, b.Longitude.Degrees);
            lat2.Insert(0, b.Latitude.Degrees);


            cr2 = calc.CalculateGeodeticCurve(Ellipsoid.WGS84, top_edge, b);
            cr = calc.CalculateGeodeticCurve(Ellipsoid.WGS84, top_edge, a);

            crs = AngleMath.GetClockwiseAzimuthalSeparation(cr.Azimuth.Degrees, cr2.Azimuth.Degrees);

            // collect lines
            steps = 1000;
            step_az = crs / steps;
            curraz = cr.Azimuth.Degrees + step_az;
            step_dist = (cr2.EllipsoidalDistance - cr.EllipsoidalDistance) / steps;

            // collect points
            for (int i = 1; i < steps; i++)
            {
                GlobalCoordinates ccc = calc.CalculateEndingGlobalCoordinates(Ellipsoid.WGS84, top_edge, curraz, cr.EllipsoidalDistance + (step_dist * i));
                lon2.Add(ccc.Longitude.Degrees);
                lat2.Add(ccc.Latitude.Degrees);
                curraz += step_az;
            }

            // put in buffers for GPU
            int[] vb1 = new int[steps * 2];
            // Vertex data as scaled integers: the vb arrays hold latitudes and the ib arrays
            // longitudes, each multiplied by a fixed factor and truncated toward zero. Both rings
            // must fill exactly steps * 2 slots; steps is 1000 here from its last assignment.
            int[] ib1 = new int[steps * 2];

            int[] vb2 = new int[steps * 2];
            int[] ib2 = new int[steps * 2];
            // Left at zero for every vertex and shared by all four geometries.
            int[] AboveGroundLevelBuffer = new int[steps * 2];

            // Indexes lat2 and lon2 with lat1's count, relying on both rings having the same 2000
            // points.
            for (int i = 0; i < lat1.Count; i++)
            {
                vb1[i] = (int)(lat1[i] * 2.3860929422222223e+07);
                ib1[i] = (int)(lon1[i] * 1.1930464711111112e+07);
                vb2[i] = (int)(lat2[i] * 2.3860929422222223e+07);
                ib2[i] = (int)(lon2[i] * 1.1930464711111112e+07);
            }

            // create ib's
            int[] outlines_ib = new int[steps * 2 * 2]; // the line array contains pairs of coordinate indices
            for (int i = 0; i < steps * 2; i++)
            {
                int p1 = i;
                int p2 = i + 1;
                // The last segment wraps from point 1999 back to 0, closing the ring; one index
                // buffer serves both rings because they share the point count.
                if (p2 >= steps * 2) p2 = 0;

                outlines_ib[i * 2] = p1;
                outlines_ib[i * 2 + 1] = p2;
            }

            // Triangulates each ring as a strip between its two halves: point i on the first half
            // pairs with point 2000 - i on the second, two triangles per pair.
            int[] fill_ib = new int[steps * 2 * 3]; // the triangle list array contains triplets of coordinate indices
            // The first triangle fans from point 0 (A in the first ring, B in the second) to its
            // neighbours 1999 and 1.
            fill_ib[0] = 0;
            fill_ib[1] = (steps * 2) - 1;
            fill_ib[2] = 1;
            // The last triangle closes the strip at point 1000, the opposite radar, joining it to
            // 999 and 1001.
            fill_ib[fill_ib.Length - 3] = steps + 1;
            fill_ib[fill_ib.Length - 2] = steps;
            fill_ib[fill_ib.Length - 1] = steps - 1;
            // For i = 1 this writes triangles (1, 1999, 1998) and (1, 1998, 2); each iteration
            // advances one point along both halves, up to i = 998.
            for (int i = 1; i < steps - 1; i++)
            {
                fill_ib[3 + (i * 6) + 0] = i;
                fill_ib[3 + (i * 6) + 1] = (steps * 2) - 1 - (i - 1);
                fill_ib[3 + (i * 6) + 2] = (steps * 2) - 1 - i;
                fill_ib[3 + (i * 6) + 3] = i;
                fill_ib[3 + (i * 6) + 4] = (steps * 2) - 1 - i;
                fill_ib[3 + (i * 6) + 5] = i + 1;
            }

            // create geometry
            GISGeometry geom1 = new GISGeometry(GISTopology.Lines, IndexBitWidth.int32, vb1, ib1, AboveGroundLevelBuffer, outlines_ib);
            GISGeometry geom2 = new GISGeometry(GISTopology.Triangles, IndexBitWidth.int32, vb1, ib1, AboveGroundLevelBuffer, fill_ib);
            GISGeometry geom3 = new GISGeometry(GISTopology.Lines, IndexBitWidth.int32, vb2, ib2, AboveGroundLevelBuffer, outlines_ib);
            GISGeometry geom4 = new GISGeometry(GISTopology.Triangles, IndexBitWidth.int32, vb2, ib2, AboveGroundLevelBuffer, fill_ib);

            // New geometry is stored before the old is disposed, so the fields never refer to a
            // disposed object; on the first run the old values are null and skipped.
            GISGeometry o1 = RightOutline;
            GISGeometry o2 = RightFill;
            GISGeometry o3 = LeftOutline;
            GISGeometry o4 = LeftFill;

            RightOutline = geom1;
            RightFill = geom2;
            LeftOutline = geom3;
            LeftFill = geom4;

            new List<GISGeometry>(new GISGeometry[] { o1, o2, o3, o4 }).ForEach(x => { if (x != null) x.Dispose(); });

            GC.Collect();
        }

        /// <summary>
        /// Compares by reference, so a different object with the same name does not match.
        /// </summary>
        public bool UsesRadar(DeployedRadar r)
        {
            return r == RadarA || r == RadarB;
        }

    }
}

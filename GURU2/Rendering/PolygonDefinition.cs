/*
 * Describes a shape placed at a latitude/longitude centre by width and height, start angle,
 * angular step, step count, two radius factors, colour, and optional time and duration. Each
 * static factory fixes the angles and radius factors for one shape and calls the protected
 * constructor. Outside subclasses, instances come from these factories, and GenerateALPACAS picks
 * one from an ALPACASShapeType. In every factory, Steps × step size is 360°, for example 30 × 12°
 * for the triacontagon and 10 × 36° for the star.
 */
using GURU.Core.ALPACAS;
using System;
using System.CodeDom;
using System.Drawing;



namespace GURU2.Rendering
{
    public class PolygonDefinition
    {

        public Color Color;
        /// <summary>
        /// The constructor overwrites each of these defaults; it sets Rotate to 0, and no factory
        /// changes it.
        /// </summary>
        public double Latitude = double.NegativeInfinity, Longitude = double.NegativeInfinity;
        public double Width = double.NegativeInfinity, Height = double.NegativeInfinity;
        public int nSteps = -1;
        public double StepSize = double.NegativeInfinity, InitialAngle = double.NegativeInfinity, Rotate = double.NegativeInfinity, R0 = double.NegativeInfinity, R1 = double.NegativeInfinity;
        public uint UnixTime = 0;
        public uint Duration = 0;

        /// <summary>
        /// Theta0 and ThetaStep are in radians and become InitialAngle and StepSize; UnixTime and
        /// Duration default to 0.
        /// </summary>
        protected PolygonDefinition(double Latitude, double Longitude, double Width, double Height, double Theta0, double ThetaStep, int Steps, double R0, double R1, Color Color, uint UnixTime = 0, uint Duration = 0)
        {
            this.Latitude = Latitude;
            this.Longitude = Longitude;
            this.Width = Width;
            this.Height = Height;
            this.InitialAngle = Theta0;
            this.StepSize = ThetaStep;
            this.nSteps = Steps;
            this.Rotate = 0;
            this.R0 = R0;
            this.R1 = R1;
            this.Color = Color;
            this.UnixTime = UnixTime;
            this.Duration = Duration;
        }


        /// <summary>
        /// The triangle, pentagon, hexagon and star receive Width alone, so the caller's Height is
        /// ignored for them and both dimensions equal Width.
        /// </summary>
        public static PolygonDefinition GenerateALPACAS(ALPACASShapeType type, double Latitude, double Longitude, double Width, double Height, Color Color, uint UnixTime = 0, uint Duration = 0)
        {
            switch (type)
            {
                case ALPACASShapeType.Triacontagon:
                    return GenerateTriacontagon(Latitude, Longitude, Width, Height, Color, UnixTime, Duration);
                case ALPACASShapeType.UpTriangle:
                    return GenerateTriangle(Latitude, Longitude, Width, Color, UnixTime, Duration, 0);
                case ALPACASShapeType.RightDiamond:
                    // RightDiamond and Diamond differ only in rotation: PI/2 starts the rhombus at
                    // 90° instead of 0°.
                    return GenerateRhombus(Latitude, Longitude, Width, Height, Color, UnixTime, Duration, Math.PI / 2);
                case ALPACASShapeType.Diamond:
                    return GenerateRhombus(Latitude, Longitude, Width, Height, Color, UnixTime, Duration, 0);
                case ALPACASShapeType.Pentagon:
                    return GeneratePentagon(Latitude, Longitude, Width, Color, UnixTime, Duration);
                case ALPACASShapeType.Hexagon:
                    return GenerateHexagon(Latitude, Longitude, Width, Color, UnixTime, Duration);
                case ALPACASShapeType.Star:
                    return GenerateStar(Latitude, Longitude, Width, Color, UnixTime, Duration);
                case ALPACASShapeType.Square:
                    return GenerateSquare(Latitude, Longitude, Width, Height, Color, UnixTime, Duration);
                case ALPACASShapeType.Ellipse:
                    return GenerateEllipse(Latitude, Longitude, Width, Height, Color, UnixTime, Duration);
            }

            // Any type not matched above falls back to a magenta
            // triangle turned by PI, so it starts at 270°. The caller's Color is ignored in that
            // case.
            return GenerateTriangle(Latitude, Longitude, Width, Color.FromArgb(255, 255, 0, 255), UnixTime, Duration, Math.PI);
        }

        public static PolygonDefinition GenerateEllipse(double Latitude, double Longitude, double Width, double Height, Color Color, uint UnixTime = 0, uint Duration = 0)
        {
            // 360 steps of 1° trace the ellipse, with both radius factors 1.
            return new PolygonDefinition(Latitude, Longitude, Width, Height, 0 * Math.PI / 180, 1.0 * Math.PI / 180, 360, 1, 1, Color, UnixTime, Duration);
        }

        public static PolygonDefinition GenerateTriacontagon(double Latitude, double Longitude, double Width, double Height, Color Color, uint UnixTime = 0, uint Duration = 0)
        {
            return new PolygonDefinition(Latitude, Longitude, Width, Height, 0 * Math.PI / 180, 12.0 * Math.PI / 180, 30, 1, 1, Color, UnixTime, Duration);
        }

        public static PolygonDefinition GenerateTriangle(double Latitude, double Longitude, double Radius, Color Color, uint UnixTime = 0, uint Duration = 0, double RotateRadians = 0)
        {
            // The start angle is 90° plus RotateRadians, so with no rotation the three points sit
            // at 90°, 210° and 330°.
            return new PolygonDefinition(Latitude, Longitude, Radius, Radius, (90) * Math.PI / 180 + RotateRadians, 120 * Math.PI / 180, 3, 1, 1, Color, UnixTime, Duration);
        }

        /// <summary>
        /// Radius factors 0.8 and 1.2 set this apart from the square, which takes the same four 90°
        /// steps with both factors 1 but starts at 45°.
        /// </summary>
        public static PolygonDefinition GenerateRhombus(double Latitude, double Longitude, double Width, double Height, Color Color, uint UnixTime = 0, uint Duration = 0, double RotateRadians = 0)
        {
            // RotateRadians is added to the start angle, and 4 × 90° closes the shape.
            return new PolygonDefinition(Latitude, Longitude, Width, Height, RotateRadians, (90) * Math.PI / 180, 4, 0.8, 1.2, Color, UnixTime, Duration);
        }

        public static PolygonDefinition GenerateSquare(double Latitude, double Longitude, double Width, double Height, Color Color, uint UnixTime = 0, uint Duration = 0)
        {
            return new PolygonDefinition(Latitude, Longitude, Width, Height, 45 * Math.PI / 180, 90 * Math.PI / 180, 4, 1, 1, Color, UnixTime, Duration);
        }
        public static PolygonDefinition GeneratePentagon(double Latitude, double Longitude, double Radius, Color Color, uint UnixTime = 0, uint Duration = 0)
        {
            return new PolygonDefinition(Latitude, Longitude, Radius, Radius, (90) * Math.PI / 180, 72 * Math.PI / 180, 5, 1, 1, Color, UnixTime, Duration);
        }
        public static PolygonDefinition GenerateHexagon(double Latitude, double Longitude, double Radius, Color Color, uint UnixTime = 0, uint Duration = 0)
        {
            // Unlike the triangle, pentagon and star, the hexagon starts at 0°, stepping 60°.
            return new PolygonDefinition(Latitude, Longitude, Radius, Radius, 0, 60 * Math.PI / 180, 6, 1, 1, Color, UnixTime, Duration);
        }
        public static PolygonDefinition GenerateStar(double Latitude, double Longitude, double Radius, Color Color, uint UnixTime = 0, uint Duration = 0)
        {
            // Ten 36° steps from 90° with radius factors 1 and 0.4; this is the only factory whose
            // second factor is below 1.
            return new PolygonDefinition(Latitude, Longitude, Radius, Radius, (90) * Math.PI / 180, 36 * Math.PI / 180, 10, 1, 0.4, Color, UnixTime, Duration);
        }
    }
}

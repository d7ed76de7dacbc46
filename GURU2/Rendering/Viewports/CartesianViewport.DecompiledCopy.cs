/*
 * Maps between client pixels and a flat metre plane. Origin is the spatial point at the centre of
 * the view, and MetersPerPixel is a single uniform scale. Client Y grows downward while spatial Y
 * grows upward. Move and Zoom change only those two values, and every conversion reads them fresh.
 */
using System.IO;
using System.Windows;
using GURU.Core;
using GURU2.GIS;
using GURU2.GIS.Projections;
using GURU2.GIS.RTree;
using GURU2.Utilities;

namespace GURU2.Rendering.Viewports
{
	public class CartesianViewport : Viewport
	{
		public CartesianViewport(ViewportSet Parent, Point Origin, double Scale)
		{
			this.Parent = Parent;
			this.Origin = Origin;
			MetersPerPixel = Scale;
			TickLabel = Renderer.OpenSans.labelFactory.GenerateStaticLabelVBO(new float[2] { 1f, -1f }, new float[2], "1km ticks", Renderer.BaseScaleLabelFontSize, LabelAnchorPoint.BottomRight);
			TickLabelBackground = new OverlayPrimitiveGeometry(new float[2] { 1f, -1f }, new float[2], new float[2]
			{
				(float)TickLabel.PointWidth,
				15f
			}, new float[2], new float[4] { 0f, 0f, 0f, 0.5f });
		}

		/// <summary>
		/// Reads origin X, origin Y and scale as three consecutive doubles, so whatever writes them
		/// must use the same order.
		/// </summary>
		public CartesianViewport(ViewportSet Parent, BinaryReader br)
		{
			this.Parent = Parent;
			Origin = new Point(br.ReadDouble(), br.ReadDouble());
			MetersPerPixel = br.ReadDouble();
		}

		public override void Refresh(Size ClientSize)
		{
		}

		/// <summary>
		/// Finds the spatial left and bottom edges and adds the pixel offset times the scale;
		/// X/Width*(scale*Width) reduces to X*scale, and Y is measured up from the bottom. Example:
		/// 800x600 view, Origin (0,0), 2 m per pixel: pixel (0,0) gives (-800, 600).
		/// </summary>
		public override double[] ClientToSpatial(Size ClientSize, Point Coordinates)
		{
			double num = Origin.X - ClientSize.Width / 2.0 * MetersPerPixel;
			double num2 = Origin.Y - ClientSize.Height / 2.0 * MetersPerPixel;
			double num3 = num + Coordinates.X / ClientSize.Width * (MetersPerPixel * ClientSize.Width);
			double num4 = num2 + (ClientSize.Height - Coordinates.Y) / ClientSize.Height * (MetersPerPixel * ClientSize.Height);
			return new double[2] { num3, num4 };
		}

		/// <summary>
		/// Inverse of ClientToSpatial: the metre offset from Origin, divided by the scale, is added
		/// to the view centre, with Y subtracted.
		/// </summary>
		public override double[] SpatialToClient(Size ClientSize, Point Coordinates)
		{
			double num = (Coordinates.X - Origin.X) / MetersPerPixel;
			double num2 = (Coordinates.Y - Origin.Y) / MetersPerPixel;
			double num3 = ClientSize.Width / 2.0 + num;
			double num4 = ClientSize.Height / 2.0 - num2;
			return new double[2] { num3, num4 };
		}

		/// <summary>
		/// Origin moves against the drag in X but with it in Y because the axis is flipped.
		/// Dragging 10 pixels right and 10 pixels down at 2 m per pixel shifts Origin by (-20,
		/// +20).
		/// </summary>
		public override void Move(Size ClientSize, Point Last, Point Current)
		{
			double num = (Current.X - Last.X) * MetersPerPixel;
			double num2 = (Current.Y - Last.Y) * MetersPerPixel;
			Point origin = new Point(Origin.X - num, Origin.Y + num2);
			Origin = origin;
		}

		/// <summary>
		/// Keeps the spatial point under the cursor at the same fractional position while the scale
		/// changes. Example: 800x600 view, Origin (0,0), scale 2, cursor at (0,300), ZoomAmount
		/// 0.5. The point (-800,0) stays under the cursor, the scale becomes 3 and Origin becomes
		/// (400,0).
		/// </summary>
		public override void Zoom(Size ClientSize, Point Coordinates, double ZoomAmount)
		{
			double num = Coordinates.X / ClientSize.Width;
			double num2 = (ClientSize.Height - Coordinates.Y) / ClientSize.Height;
			double[] array = ClientToSpatial(ClientSize, Coordinates);
			MetersPerPixel *= 1.0 + ZoomAmount;
			double num3 = array[0] - num * ClientSize.Width * MetersPerPixel;
			double num4 = array[1] - num2 * ClientSize.Height * MetersPerPixel;
			Origin = new Point(num3 + ClientSize.Width * 0.5 * MetersPerPixel, num4 + ClientSize.Height * 0.5 * MetersPerPixel);
		}

		public override void RegisterClick(Size ClientSize, Point Coordinates)
		{
			double[] array = ClientToSpatial(ClientSize, Coordinates);
			LastClick = new Point(array[0], array[1]);
		}

		public override string GetCoordinateString(Size ClientSize, Point Coordinates)
		{
			return "";
		}
	}
}

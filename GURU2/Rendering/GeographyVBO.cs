/*
 * Holds one map layer's precomputed geometry along with the colour, depth, line thickness and
 * border used to draw it.
 */
using GURU.Core;
using GURU2.GIS;
using GURU2.Utilities;
using System.Collections.Concurrent;
using System.Windows;

namespace GURU2.Rendering
{
	public class GeographyVBO
	{
		public MapType type;
		public PrecalculatedGeometry vbo;
		public System.Drawing.Color c;
		public float DrawDepth;
		public float Thickness;
		public float Border;
	}
}

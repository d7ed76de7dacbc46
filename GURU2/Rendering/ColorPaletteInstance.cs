/*
 * Builds the on-screen legend for one use of a colour palette. It holds the palette, a
 * data-to-screen transform (Scaler and Offset, then UserScaler and UserOffset) and the screen
 * range Min to Max. UpdateLegend turns these into tick labels and a background box. The labels
 * come from the palette's own label table or, when that table is empty, from an evenly stepped
 * scale. The constructor copies the palette's settings and builds the legend at once. After the
 * transform or range changes, UpdateLegend must run again, and it disposes the geometry it
 * replaces.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace GURU2.Rendering
{
    public class ColorPaletteInstance
    {

        public ColorPalette ColorPalette;
        /// <summary>
        /// Keys this instance serves: ColorPaletteManager.Get returns the first configured instance
        /// whose list holds a key, and WriteConfiguration saves the list.
        /// </summary>
        public List<string> Assignments = new List<string>();

        public string Comments;

        public OverlayPrimitiveGeometry Background;
        public List<StaticLabelGeometry> Labels;

        /// <summary>
        /// A data value v is drawn at screen value ((v + Offset) * Scaler + UserOffset) *
        /// UserScaler, and UpdateLegend inverts this to find the data range.
        /// </summary>
        public double Scaler = 1;
        public double Offset = 0;
        public double UserScaler = 1;
        public double UserOffset = 0;

        public double MaxUserOffset = 100;

        /// <summary>
        /// Screen-space bounds of the legend: a screen value equal to Min lands at vertical
        /// position -1, and Max lands at +1.
        /// </summary>
        public double Min = 0;
        public double Max = 100;


        public ColorPaletteInstance(ColorPalette cp)
        {
            // Starts from the palette's transform with the user adjustment reset to identity
            // (scale 1, offset 0). ColorPalette is set before UpdateLegend because the legend
            // reads the palette's labels and step.
            Scaler = cp.Scaler;
            Offset = cp.Offset;
            UserScaler = 1;
            UserOffset = 0;
            MaxUserOffset = cp.MaxUserOffset;
            Min = cp.Min;
            Max = cp.Max;
            ColorPalette = cp;
            UpdateLegend();
        }


        public void UpdateLegend()
        {
            List<StaticLabelGeometry> old_geometry = Labels;
            List<StaticLabelGeometry> new_geometry = new List<StaticLabelGeometry>();
            ColorPaletteInstance cpi = this;

            float translated_min = (float)Min;
            float translated_max = (float)Max;
            // Inverse of the transform: with Min 0, Max 100, Scaler 2, Offset 10 and no user
            // adjustment, min = 0/2 - 10 = -10 and max = 100/2 - 10 = 40.
            float min = (float)((Min / cpi.UserScaler - cpi.UserOffset) / cpi.Scaler - cpi.Offset);
            float max = (float)((Max / cpi.UserScaler - cpi.UserOffset) / cpi.Scaler - cpi.Offset);

            // Tolerance so that a label exactly at an end of the range survives float rounding.
            double eps = 0.00001;
            
            float sbh = App.ColorBarWidth;

            if (cpi.ColorPalette.Labels.Count == 0)
            {
                float range = max - min;
                string formatter = "0";

                // Decimal places follow the data range: above 10 gives whole numbers, above 0.5
                // gives one place, and anything else gives two, so a range of 3 gives "0.0".
                if (range > 10)
                    formatter = "0";
                else if (range > 0.5)
                    formatter = "0.0";
                else
                    formatter = "0.00";


                double step = cpi.ColorPalette.LegendStep;
                float onscreen_step = (float)(step * cpi.UserScaler * cpi.Scaler);

              

                // Halve the step until at least 8 steps fit in the screen range.
                while (Math.Abs((translated_max - translated_min) / onscreen_step) < 8)
                {
                    step = step / 2;
                    onscreen_step = (float)(step * cpi.UserScaler * cpi.Scaler);
                }

                // When Min equals Max the ratio stays 0, so the halving runs until step underflows
                // to 0 and 0/0 ends the loop. The step is then reset to 1 here.
                if (step == 0) step = 1;

                // Double the step while 20 or more steps fit: a screen range of 100 at unit scale
                // with LegendStep 5 has 20 steps, so step becomes 10 with 10 steps.
                while (Math.Abs((translated_max - translated_min) / onscreen_step) >= 20)
                {
                    step *= 2;
                    onscreen_step = (float)(step * cpi.UserScaler * cpi.Scaler);
                }


                // Labels sit on multiples of step from an anchor. The anchor is data value 0 if it
                // is on screen, else the data midpoint rounded down to a step, so min 33, max 77
                // and step 5 give floor(55/5)*5 = 55.
                double i = 0;
                double screen_max = ((i + cpi.Offset) * cpi.Scaler + cpi.UserOffset) * cpi.UserScaler;

                if (screen_max < translated_min || screen_max > translated_max)
                {
                    i = Math.Floor((min + (max - min) / 2) / step) * step;
                }




                screen_max = ((i + cpi.Offset) * cpi.Scaler + cpi.UserOffset) * cpi.UserScaler;
                double screen_min = ((i + cpi.Offset) * cpi.Scaler + cpi.UserOffset) * cpi.UserScaler;

                // Maps the screen value onto -1..+1 vertically: a value a quarter of the way up
                // the range gives percent 0.25 and pos -0.5.
                double percent = (screen_min - translated_min) / (translated_max - translated_min);
                double pos = percent * 2 - 1;


                if (screen_min >= translated_min - eps && screen_min <= translated_max + eps)
                {
                    // Each label sits at x = -1, shifted right by the colour bar width plus 17,
                    // scaled by 12 over the base legend font size.
                    new_geometry.Add(Renderer.OpenSans.labelFactory.GenerateStaticLabelVBO(new float[] { -1, (float)pos }, new float[] { (sbh + 17) * (12f / Renderer.BaseLegendFontSize), 0 }, i.ToString(formatter), Renderer.BaseLegendFontSize, LabelAnchorPoint.MiddleLeft));
                }


                // Walk upward one step at a time until past Max, then downward from one step below
                // the anchor until past Min, so the anchor is added only once.
                double j = i + step;

                while (true)
                {
                    screen_max = ((j + cpi.Offset) * cpi.Scaler + cpi.UserOffset) * cpi.UserScaler;
                    percent = (screen_max - translated_min) / (translated_max - translated_min);
                    pos = percent * 2 - 1;

                    if (screen_max > translated_max + eps)
                        break;

                    new_geometry.Add(Renderer.OpenSans.labelFactory.GenerateStaticLabelVBO(new float[] { -1, (float)pos }, new float[] { (sbh + 17) * (12f / Renderer.BaseLegendFontSize), 0 }, j.ToString(formatter), Renderer.BaseLegendFontSize, LabelAnchorPoint.MiddleLeft));
                    j += step;


                }

                j = i - step;

                while (true)
                {
                    screen_max = ((j + cpi.Offset) * cpi.Scaler + cpi.UserOffset) * cpi.UserScaler;
                    percent = (screen_max - translated_min) / (translated_max - translated_min);
                    pos = percent * 2 - 1;

                    if (screen_max < translated_min - eps)
                        break;

                    new_geometry.Add(Renderer.OpenSans.labelFactory.GenerateStaticLabelVBO(new float[] { -1, (float)pos }, new float[] { (sbh + 17) * (12f / Renderer.BaseLegendFontSize), 0 }, j.ToString(formatter), Renderer.BaseLegendFontSize, LabelAnchorPoint.MiddleLeft));
                    j -= step;
                }




            }
            else
            {
                // Labels outside the range are skipped, and the labels after them are still
                // drawn.
                foreach (KeyValuePair<float, string> label in cpi.ColorPalette.Labels)
                {
                    // Palette labels are keyed by data value and pass through the same transform
                    // as the stepped scale.
                    float scaled_value = (float)(((label.Key + cpi.Offset) * cpi.Scaler + cpi.UserOffset) * cpi.UserScaler);
                    float percent = (scaled_value - translated_min) / (translated_max - translated_min);
                    float pos = percent * 2 - 1;

                    if (scaled_value < translated_min - eps || scaled_value > translated_max + eps)
                        continue;

                    new_geometry.Add(Renderer.OpenSans.labelFactory.GenerateStaticLabelVBO(new float[] { -1, pos }, new float[] { (sbh + 17) * (12f / Renderer.BaseLegendFontSize), 0 }, label.Value, Renderer.BaseLegendFontSize, LabelAnchorPoint.MiddleLeft));

                    
                }
            }

            // Width is 32 when no label is in range. Otherwise it is bar width plus 17, plus the
            // widest label's PointWidth scaled to the legend font size, plus 3.
            float width = 32;
            if (new_geometry.Count > 0)
            {
                width = sbh + 17 + new_geometry.Select(x => x.PointWidth).Max() * (Renderer.BaseLegendFontSize / 12) + 3;
            }



            var prev_b = Background;
            Background = new OverlayPrimitiveGeometry(
                new float[] { -1, -1 },
                new float[] { 0, 0 },
                new float[] { width, -1 },
                new float[] { 0, 0 },
                new float[] { 0, 0, 0, 0.5f }
            );



            // The old labels and background were held in locals and are disposed only after the
            // fields point at the new geometry, so the fields never hold disposed objects.
            Labels = new_geometry;
            if (old_geometry != null)
            {
                foreach (StaticLabelGeometry sl in old_geometry)
                {
                    sl.Dispose();
                }
            }
            if (prev_b != null) prev_b.Dispose();
        }
    }
}

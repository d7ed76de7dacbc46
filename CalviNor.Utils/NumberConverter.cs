using System;
using System.Globalization;

namespace CalviNor.Utils
{
    /// <summary>Reads numbers typed by the user or found in imported files.</summary>
    public static class NumberConverter
    {
        /// <summary>Accepts "." or "," as decimal separator.</summary>
        public static double ConvertToDouble(string text)
        {
            return EnterData.ConvertToDouble(text);
        }

        public static double ConvertToDouble(string text, string cultureName)
        {
            return double.Parse(text, NumberStyles.Float | NumberStyles.AllowThousands, new CultureInfo(cultureName));
        }

        public static double ConvertToDouble(string text, IFormatProvider format)
        {
            return double.Parse(text, NumberStyles.Float | NumberStyles.AllowThousands, format);
        }

        public static double ConvertToDouble(decimal value)
        {
            return (double)value;
        }

        /// <summary>A number cut out of a longer text (KML coordinates): white space and line breaks around it are dropped.</summary>
        public static double ConvertSpecialStringToDouble(string text)
        {
            return double.Parse(text.Trim(), NumberStyles.Float, CultureInfo.InvariantCulture);
        }
    }
}

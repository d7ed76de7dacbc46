using System.Globalization;
using System.Linq;
using System.Text;

namespace CalviNor.Utils
{
    public static class CultureManager
    {
        /// <summary>The text without diacritics ("Estação" gives "Estacao"), for comparing names and for SMS.</summary>
        public static string RemoveAccents(string text)
        {
            if (text == null) return null;
            var letters = text.Normalize(NormalizationForm.FormD).Where(c => CharUnicodeInfo.GetUnicodeCategory(c) != UnicodeCategory.NonSpacingMark);
            return new string(letters.ToArray()).Normalize(NormalizationForm.FormC);
        }

        /// <summary>Portuguese number format (decimal comma).</summary>
        public static NumberFormatInfo PTNumberFormat()
        {
            return new CultureInfo("pt-PT").NumberFormat;
        }
    }
}

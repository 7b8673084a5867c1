using System;
using System.Globalization;

namespace zalvero.Common.Components.DataManager
{
    /// <summary>
    /// Reads doubles in the zalvero-formatted form: a number with a comma as its decimal
    /// separator, as a culture with a decimal comma writes it (e.g. "1700000000,5"). The
    /// encoding given back is that separator, ",".
    /// </summary>
    public class CimcFormatter
    {
        private static readonly NumberFormatInfo s_nfiComma = new NumberFormatInfo() { NumberDecimalSeparator = "," };

        // Gives false, and leaves fValue and strEncoding as they are, for text in any other form
        public static Boolean GetDouble(String strValue, ref Double fValue, ref String strEncoding)
        {
            Double f;
            if (!Double.TryParse(strValue, NumberStyles.Float, s_nfiComma, out f)) return false;
            fValue = f;
            strEncoding = s_nfiComma.NumberDecimalSeparator;
            return true;
        }
    }
}

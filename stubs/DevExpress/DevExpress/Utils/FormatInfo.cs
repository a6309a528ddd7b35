// Stand-in for DevExpress.Utils.FormatInfo: format string/type used to turn a value into display text.
using System;

namespace DevExpress.Utils
{
    public class FormatInfo
    {
        public FormatType FormatType { get; set; }
        public string FormatString { get; set; } = string.Empty;
        public IFormatProvider Format { get; set; }

        public virtual string GetDisplayText(object val)
        {
            if (val == null || val is DBNull) return string.Empty;
            if (FormatType != FormatType.None && !string.IsNullOrEmpty(FormatString))
            {
                string fs = FormatString.Contains("{") ? FormatString : "{0:" + FormatString + "}";
                try { return string.Format(Format, fs, val); } catch (FormatException) { }
            }
            return Convert.ToString(val, Format ?? System.Globalization.CultureInfo.CurrentCulture);
        }

        public void Assign(FormatInfo info)
        {
            if (info == null) return;
            FormatType = info.FormatType; FormatString = info.FormatString; Format = info.Format;
        }
    }
}

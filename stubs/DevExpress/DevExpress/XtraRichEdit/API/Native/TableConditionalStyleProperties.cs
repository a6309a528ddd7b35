// Stand-in for DevExpress.XtraRichEdit.API.Native.TableConditionalStyleProperties: the conditional styles of a table style.
using System.Collections.Generic;

namespace DevExpress.XtraRichEdit.API.Native
{
    public class TableConditionalStyleProperties
    {
        internal readonly List<TableConditionalStyle> styles = new List<TableConditionalStyle>();

        internal TableConditionalStyleProperties() { }

        /// <summary>Gives the part's style, creating it on first use.</summary>
        public TableConditionalStyle CreateConditionalStyle(ConditionalTableStyleFormattingTypes condition)
        {
            var style = styles.Find(s => s.ConditionType == condition);
            if (style == null) styles.Add(style = new TableConditionalStyle(condition));
            return style;
        }
    }
}

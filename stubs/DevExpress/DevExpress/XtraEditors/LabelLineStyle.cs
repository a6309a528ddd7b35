// Stand-in for DevExpress.XtraEditors.LabelLineStyle 
using System;
using System.Drawing;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using DevExpress.Utils;

namespace DevExpress.XtraEditors
{
    public enum LabelLineStyle { Default, Solid, Dashed, Dotted, None }
}

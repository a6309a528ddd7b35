// Stand-in for DevExpress.XtraEditors.Controls.CheckBoxStyle 
using System;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors.Controls
{
    public enum CheckBoxStyle { Default, SvgCheckBox1, SvgCheckBox2, SvgToggle1, SvgFlag1, SvgFlag2, SvgStar1, SvgStar2, SvgHeart1, SvgHeart2, SvgThumb1, SvgLock1, SvgYesNo1, Custom }
}

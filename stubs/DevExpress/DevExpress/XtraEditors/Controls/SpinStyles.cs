// Stand-in for DevExpress.XtraEditors.Controls.SpinStyles (orientation of spin buttons).
using System;
using System.Globalization;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors.Controls
{
    public enum SpinStyles { Vertical, Horizontal }
}

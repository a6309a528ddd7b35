// Stand-in for DevExpress.XtraEditors.XtraMessageBoxClosedEventHandler.
using System;
using System.Windows.Forms;
using Microsoft.Win32;

namespace DevExpress.XtraEditors
{
    public delegate void XtraMessageBoxClosedEventHandler(object sender, XtraMessageBoxClosedArgs e);
}

// Stand-in for DevExpress.XtraEditors.XtraMessageBoxLoadEventHandler.
using System;
using System.Windows.Forms;
using Microsoft.Win32;

namespace DevExpress.XtraEditors
{
    public delegate void XtraMessageBoxLoadEventHandler(object sender, XtraMessageBoxLoadArgs e);
}

// Stand-in for DevExpress.XtraEditors.DXErrorProvider.ValidationFailedEventHandler.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;

namespace DevExpress.XtraEditors.DXErrorProvider
{
    public delegate void ValidationFailedEventHandler(object sender, ValidationFailedEventArgs e);
}

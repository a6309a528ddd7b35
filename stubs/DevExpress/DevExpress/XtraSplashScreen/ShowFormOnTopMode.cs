// Stand-in for DevExpress.XtraSplashScreen.ShowFormOnTopMode 
using System;
using System.Windows.Forms;
using DevExpress.XtraEditors;

namespace DevExpress.XtraSplashScreen
{
    public enum ShowFormOnTopMode { Default, ObsoleteTopMost, AboveParent, AboveAll }
}

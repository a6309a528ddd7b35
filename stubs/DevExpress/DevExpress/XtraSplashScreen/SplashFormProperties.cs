// Stand-in for DevExpress.XtraSplashScreen.SplashFormProperties 
using System;
using System.Windows.Forms;
using DevExpress.XtraEditors;

namespace DevExpress.XtraSplashScreen
{
    public class SplashFormProperties
    {
        public Form ParentForm { get; set; }
        public bool UseFadeIn { get; set; }
        public bool UseFadeOut { get; set; }
    }
}
